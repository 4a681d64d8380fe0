/*
 * Writes and deletes domain combinations in the layouts of an Excel worksheet through Office
 * Interop. The horizontal writers lay combinations across columns and the vertical writer lays
 * them down rows, and both repeat the work for every layout related to the current one. Each
 * writer clears the layout, resizes it to the number of domain tags, then writes the new values,
 * optionally saving and restoring cell data around that. DeleteHorizontalDomComb rebuilds the
 * combination list without the removed column and rewrites it, while DeleteVerticalDomComb edits
 * the worksheet directly by deleting the row or overwriting it with totals.
 */
using iFile.iFileCore.Utility;

using Microsoft.Office.Interop.Excel;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    internal partial class DimDomBL
    {

       

        #region External Methods

        /// <summary>
        /// Write horizontal domains.
        /// </summary>
        /// <param name="curWs">Wrirte domains in this worksheet</param>
        /// <param name="curLytDet">Current Layout Details of the tagged element.</param>
        /// <param name="domTags">Domain tags of current domain arc network.</param>
        /// <param name="domArcs">Domain arcs of current domain arc network.</param>
        /// <returns></returns>
        public List<LayoutDetails> WriteHorizontalDomains(Worksheet curWs, ref LayoutDetails curLytDet,
            List<string> domTags, Dictionary<string, List<string>> domArcs, bool backupData = false)
        {
            Dictionary<string, List<string>> highlightDomainList = null;
            MinimumTaggingBL mt = new MinimumTaggingBL();
            // The highlight list is looked up once by the layout's href and sheet name, then
            // passed to both writers in each pass of the loop.
            highlightDomainList = mt.GetDomainListForMinTagForHighlighting(curLytDet.LayoutHycHref, curWs.Name);

            LayoutEditorBL layoutEditorBl = new LayoutEditorBL();
            List<LayoutDetails> relatedLayouts = layoutEditorBl.GetRelatedLayoutDetails(curWs.Name,
                curLytDet.LayoutIndex);

            // Layouts are processed in the reverse of the order GetRelatedLayoutDetails returns
            // them.
            relatedLayouts.Reverse();

            //This loop is here to accommodate the case when the to be added domain tags are more than the area available around.
            for (var i = 0; i < relatedLayouts.Count; i++)
            {
                TableCellData tableCellData = new TableCellData();
                LayoutDetails relatedLyt = relatedLayouts[i];
                // Cell data is saved before the layout is cleared and restored only after the new
                // domains are written, so entered values outlast the rewrite.
                if (backupData)
                    tableCellData.SaveData(ref curWs, ref relatedLyt, true, false);

                iFileCustom.Utility.ActionToolMenu classToolMenu = new iFileCustom.Utility.ActionToolMenu();
                // The layout is cleared before its columns are resized, so no old domain values
                // are left in columns that are kept.
                classToolMenu.ClearLayoutData(relatedLyt, curWs, null, 0, true);
                // The column count is set from domTags.Count, one column per combination.
                AddRemoveColumns(curWs, ref relatedLyt, domTags.Count);
                // The company write runs before the group write; both use the same tags, arcs and
                // highlight list.
                WriteHorizontalDomainsToCompany(curWs, ref relatedLyt, domTags, domArcs, highlightDomainList);
                WriteHorizontalDomainToGroup(curWs, ref relatedLyt, domTags, domArcs, highlightDomainList);

                if (backupData)
                    tableCellData.RestoreData(ref curWs, ref relatedLyt, true, false);
            }

            string curLytID = curLytDet.LayoutID;
            // The caller's reference is replaced by the list entry with the same LayoutID;
            // List.Find gives null if none matches.
            curLytDet = relatedLayouts.Find(x => x.LayoutID == curLytID);
            return relatedLayouts;
        }

        /// <summary>
        /// Write vertical domains.
        /// </summary>
        /// <param name="curWs">Wrirte domains in this worksheet</param>
        /// <param name="curLytDet">Current Layout Details of the tagged element.</param>
        /// <param name="domTags">Domain tags of current domain arc network.</param>
        /// <param name="domArcs">Domain arcs of current domain arc network.</param>
        /// <returns></returns>
        public List<LayoutDetails> WriteVerticalDomains(Worksheet curWs, ref LayoutDetails curLytDet,
            List<string> domTags, Dictionary<string, List<string>> domArcs, bool backupData = false)
        {
            Dictionary<string, List<string>> highlightDomainList = null;
            MinimumTaggingBL mt = new MinimumTaggingBL();
            highlightDomainList = mt.GetDomainListForMinTagForHighlighting(curLytDet.LayoutHycHref, curWs.Name);
            LayoutEditorBL layoutEditorBl = new LayoutEditorBL();
            List<LayoutDetails> relatedLayouts = layoutEditorBl.GetRelatedLayoutDetails(curWs.Name,
                curLytDet.LayoutIndex);

            relatedLayouts.Reverse();

            //This loop is here to accommodate the case when the to be added domain tags are more than the area available around.
            for (var i = 0; i < relatedLayouts.Count; i++)
            {
                LayoutDetails relatedLyt = relatedLayouts[i];

                TableCellData tableCellData = new TableCellData();
                // Save and restore get false as the third argument here, where the horizontal
                // writer passes true.
                if (backupData)
                    tableCellData.SaveData(ref curWs, ref relatedLyt, false, false);
                iFileCustom.Utility.ActionToolMenu classToolMenu = new iFileCustom.Utility.ActionToolMenu();
                classToolMenu.ClearLayoutData(relatedLyt, curWs, null, 0, true);
                // Rows, not columns, are resized to domTags.Count here.
                AddRemoveRows(curWs, ref relatedLyt, domTags.Count);
                //Write Domain Tags
                var domTag_Cnt = domTags.Count;
                var dom_val_cnt = domArcs.Keys.Count() + 1 + (ExtensionMethods.Asc(relatedLyt.StartCol) - ExtensionMethods
                                                      .Asc(relatedLyt.GetActualStartCol()));
                //write column vertical domains

                for (int c = 0; c < domTags.Count(); c++)
                {

                    // Tag c goes in the left domain column at row TablePlaceholder.StartRow + c;
                    // with a start row of 10, three tags fill rows 10 to 12.
                    curWs.Range[relatedLyt.GetLeftDomainCol() + (relatedLyt.TablePlaceholder.StartRow + c), System.Type.Missing].Value2
                  = domTags[c];
                }
                List<Placeholder> placeholder = relatedLyt.LeftPlaceholders();
                // Only the tagged dimension-domain placeholders left of the table receive arc
                // values.
                List<Placeholder> relDimPlc = placeholder
                    .FindAll(x => x.bIsPlaceHolderTagged && x.HyGrpTag == DomainElement.S_HycDimDom);

                // Placeholders and arcs are paired by position: the i1-th placeholder gets the
                // values of the i1-th arc, so their orders must match.
                for (var i1 = 0; i1 < relDimPlc.Count; i1++)
                {
                    var dimPlc = relDimPlc[i1];
                    // The number of rows written is the value count of the first arc.
                    for (var j = 0; j < domArcs.ElementAt(0).Value.Count; j++)
                    {
                        var key = domArcs.ElementAt(i1).Key;
                        var dom_Val = domArcs.ElementAt(i1).Value[j];
                        curWs.Range[dimPlc.StartCol + (relatedLyt.TablePlaceholder.StartRow + j), System.Type.Missing].Value2
                            = dom_Val;
                        // Each written arc value is coloured with the colour Placeholder gives for
                        // the domain marker.
                        curWs.Range[dimPlc.StartCol + (relatedLyt.TablePlaceholder.StartRow + j), System.Type.Missing].Interior.ColorIndex
                            = Placeholder.GetColorForExcel("#DOM#");
                    }
                }

                if (backupData)
                    tableCellData.RestoreData(ref curWs, ref relatedLyt, false, false);
            }

            string curLytID = curLytDet.LayoutID;
            curLytDet = relatedLayouts.Find(x => x.LayoutID == curLytID);
            return relatedLayouts;
        }

        public void DeleteHorizontalDomComb(ref Worksheet ws, ref LayoutDetails lyt, ref Placeholder domPlc,
            string colName)
        {
            var existDomain = new List<ColumnInfo>();
            var domValues = new List<string>();
            var domArcs = new Dictionary<string,List<string>>();
            
            // domValues holds one combination string per column, and element i of each arc list
            // belongs to domValues[i]; the removal below relies on this pairing.
            GetExistingLytDomComb(ws, lyt, existDomain, ref domValues, ref domArcs, false);
            // The combination to delete is read from the top domain row of the given column.
            string dims = System.Convert.ToString(ws.Range[colName + lyt.GetTopDomainRow(), System.Type.Missing].Value2);
            
            var csnDim = default(string);

             if (CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, ws, out csnDim))
            {
                if (!string.IsNullOrEmpty(dims))
                {
                    // With a restated domain present, the leading segment and its separator are
                    // cut off; writing S_DimCom as |, "r|a|b" becomes "a|b".
                    dims = dims.Substring(dims.IndexOf(DomainElement.S_DimCom) +
                                                        DomainElement.S_DimCom.Length);
                }
            }
                
            var csnDim2 = default(int);


            // A company placeholder or a nature-of-report dimension cuts one more leading segment,
            // so with a restated domain as well, two segments are removed in all.
            if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, ws, out csnDim) || GroupCompanyEditor.IsNatureOfReportDimensionPresent(lyt, ws, out csnDim2))
            {
                
                if (dims !=  null)
                {
                    dims = dims.Substring(dims.IndexOf(DomainElement.S_DimCom) +
                                          DomainElement.S_DimCom.Length);
                }
            }


            // Only the first match is removed, and it is removed at the same index from every arc
            // list and from domValues, so the lists stay aligned.
            for (var i = 0; i < domValues.Count; i++)
            {
                if (domValues[i] == dims)
                {
                    foreach (var domArc in domArcs)
                    {
                       domArc.Value.RemoveAt(i);
                    }
                    domValues.RemoveAt(i);
                    break;
                }
            }

            var dyntaxnmValue = string.Empty;
            var isOnlyTotal = false;


            // At least one arc is needed here; ElementAt(0) throws on an empty dictionary.
            KeyValuePair<string, List<string>> d = domArcs.ElementAt(0);

            // An empty first arc means the deleted combination was the last one left.
            if (d.Value.Count ==  0)
            {
                isOnlyTotal = true;
            }

            foreach (var domArc in domArcs)
            {
                for (var i = 0; i < domArc.Value.Count; i++)
                {

                    // Blank arc values are written out as "Total".
                    if (string.IsNullOrEmpty(domArc.Value[i]))
                        domArc.Value[i] = "Total";
                }

                // An arc left with no values gets a single "Total", so each arc still has an entry
                // to write.
                if (domArc.Value.Count == 0)
                    domArc.Value.Add("Total");

                // One separator and "0" are added per arc; with two arcs and S_DimCom as |, this
                // gives "|0|0", which the trim below turns into "0|0".
                dyntaxnmValue += (DomainElement.S_DimCom + "0");
            }
            //This string operation was being called multiple times in the loop above. Therefore
            //it has been moved outside the loop to save time.
            dyntaxnmValue = dyntaxnmValue.TrimStart(DomainElement.S_DimCom.ToCharArray());
            // A total combination of one "0" segment per arc is appended only while other
            // combinations remain and the total column is not among them, so the layout keeps one
            // total column.
            if (!isOnlyTotal && !domValues.Contains(dyntaxnmValue))
            {
                domValues.Add(dyntaxnmValue);
            }

            // The reduced list is written back to every related layout with backup on, so cell
            // data is restored around the clear.
            WriteHorizontalDomains(ws, ref lyt, domValues, domArcs, true);
        }

        public void DeleteVerticalDomComb(ref Worksheet ws, ref LayoutDetails curLyt, ref Placeholder domPlc, int rowNo)
        {
            LayoutEditorBL layoutEditorBl = new LayoutEditorBL();
            // Every layout related to the current one is edited at the same row number.
            List<LayoutDetails> relatedLayouts = layoutEditorBl.GetRelatedLayoutDetails(ws.Name, curLyt.LayoutIndex);

            bool rowDeleted = false;
            foreach (LayoutDetails relLyt in relatedLayouts)
            {
                // A table with a single row loses its whole worksheet row, shifting the cells
                // below up.
                if (relLyt.TablePlaceholder.StartRow == relLyt.TablePlaceholder.EndRow)
                {
                    // Related layouts share the worksheet row, so the flag lets it be deleted only
                    // once; a second Delete would remove the row that moved up.
                    if (!rowDeleted)
                        ws.Range[domPlc.StartCol + rowNo, Type.Missing].EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                    rowDeleted = true;
                }
                else
                {
                    //if is a domain horizontal layout is not having only one row combination, 
                    //just remove entries from mid of the row combinations.

                    int asciiStartCol = ExtensionMethods.Asc(relLyt.StartCol);
                    int asciiEndCol = ExtensionMethods.Asc(relLyt.TablePlaceholder.EndCol);
                    // The end column itself is included. Cells left of the table start or locked
                    // cells are not changed.
                    for (int i = asciiStartCol; i <= asciiEndCol; i++)
                    {
                        // Column letters are walked as character codes through Asc and Chr to
                        // address each cell in the row.
                        Range tempRng = ws.Range[ExtensionMethods.Chr(i) + rowNo, Type.Missing];
                        if (!tempRng.Locked && i >= ExtensionMethods.Asc(relLyt.TablePlaceholder.StartCol))
                            tempRng.Value2 = "Total";
                    }

                    // The number of tagged dimension-domain placeholders on the left sets how many
                    // "0" segments the total combination has.
                    int cntDonDimPlaceholder = relLyt.LeftPlaceholders().Count(x => x.bIsPlaceHolderTagged && x.HyGrpTag == DomainElement.S_HycDimDom);

                    //Loop to write total against the domains where the domain values are deleted.
                    string total = string.Empty;
                    for (var i = 0;  i < cntDonDimPlaceholder; i++)
                    {
                        // Three placeholders give "0|0|0|" (S_DimCom as |), trimmed to "0|0|0"
                        // below; with none, an empty string is written.
                        total = total + "0" + DomainElement.S_DimCom;
                    }

                    total = total.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                    // The total combination replaces the row's entry in the left domain column.
                    ws.Range[relLyt.GetLeftDomainCol() + rowNo, Type.Missing].Value2 = total;
                }
            }
        }


        /// <summary>
        /// Same write as WriteHorizontalDomains, but only for the given layout: related layouts are
        /// not touched, and the layout is neither cleared nor backed up before the columns are
        /// resized.
        /// </summary>
        public void WriteHorizontalDomainsForTypedDomain(Worksheet curWs, ref LayoutDetails curLytDet,
            List<string> domTags, Dictionary<string, List<string>> domArcs)
        {
            Dictionary<string, List<string>> highlightDomainList = null;
            MinimumTaggingBL mt = new MinimumTaggingBL();
            highlightDomainList = mt.GetDomainListForMinTagForHighlighting(curLytDet.LayoutHycHref, curWs.Name);

            AddRemoveColumns(curWs, ref curLytDet, domTags.Count);
            WriteHorizontalDomainsToCompany(curWs, ref curLytDet, domTags, domArcs, highlightDomainList);
            WriteHorizontalDomainToGroup(curWs, ref curLytDet, domTags, domArcs, highlightDomainList);

            
        }

        #endregion
    }
}
