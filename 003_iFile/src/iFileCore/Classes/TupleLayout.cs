/*
 * Lays out an XBRL tuple from the taxonomy as a header block on an Excel worksheet, then tags that
 * block and the table area below it with marker strings. GenerateTupleChildLayout walks the
 * tuple's children recursively and shares the tupRowNo and colNo cursors across calls: each nested
 * tuple goes one row lower, and leaf children are placed left to right, one column each. It fills
 * the LayoutDetails passed by ref with the end column and the table placeholder bounds.
 * GenerateIdsForLayout reads those values, so it must run afterwards.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using Microsoft;
using TXTextControl;
using Microsoft.Office.Tools.Excel;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Web.UI;
using System.Net.Mail;
using System.Security.Cryptography;
using TaxonomyLoader;
using TreeViewDataGrid;
using FilingInformation;
using System.Web.Security;

namespace iFile.iFileCore.Classes
{
    public class TupleLayout : LayoutDetails
    {
        /// <summary>
        /// Cursors that start at the layout origin; tupRowNo returns to the caller's row after each
        /// nested tuple, while colNo keeps advancing past every leaf placed.
        /// </summary>
        private int tupRowNo = 0;
        private int colNo = 0;
        private int layoutStrRow = 0;
        private int layoutstrcol = 0;
        /// <summary>
        /// Deepest leaf row reached so far; the table placeholder is put two rows below it.
        /// </summary>
        private int layoutLastRow = 0;
        private Excel.Worksheet ws = null;

        public TupleLayout(Excel.Worksheet wrkSheet, int strCol, int strRow)
        {
            layoutStrRow = strRow;
            layoutstrcol = strCol;
            tupRowNo = layoutStrRow;
            colNo = layoutstrcol;
            ws = wrkSheet;
        }

        /// <summary>
        /// Writes an "Edit &lt;label&gt;" hyperlink for the tuple at the cursor, then places its
        /// children on the next row. Relation paths join element hrefs with ':' from the root tuple
        /// down: child B of root A gets hrefA:hrefB, and a grandchild C gets hrefA:hrefB:hrefC.
        /// </summary>
        public void GenerateTupleChildLayout(TaxonomyLoader.XsdElement tuple, TupleRelation paraTupRel, ref LayoutDetails lyt)
        {
            TaxonomyLoader.TaxonomyManaging taxoMana = new TaxonomyLoader.TaxonomyManaging();
            TupleRelation tupleRel = new TupleRelation();
            tupleRel.elementDetails = tuple;
            tupleRel.hasChild = true;
            // Only the root call, which has no parent relation, writes the tuple's own href into
            // the href and relation rows; nested calls build on the parent's path instead.
            if (paraTupRel != null)
            {
                tupleRel.tupleRelation = paraTupRel.tupleRelation;
            }
            else
            {
                tupleRel.tupleRelation = taxoMana.GetHrefById(tuple.Id);
                ws.Range[ExtensionMethods.Chr(colNo) + lyt.GetTupleHrefRow().ToString(), Type.Missing].Value2 = tupleRel.tupleRelation;
                ws.Range[ExtensionMethods.Chr(colNo) + lyt.GetTupleRelationRow().ToString(), Type.Missing].Value2 = tupleRel.tupleRelation;
            }

            // Holds until a leaf moves colNo past the start column, so the table placeholder
            // starts at Chr(colNo + 1) of the first tuple column.
            if (layoutstrcol >= colNo)
            {
                lyt.TablePlaceholder.StartCol = ExtensionMethods.Chr(colNo + 1);
            }

            string label = "Edit " + taxoMana.GetLabelValue(taxoMana.GetHrefById(tuple.Id), "http://www.xbrl.org/2003/role/label");
            ws.Hyperlinks.Add(ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing], string.Empty, string.Empty, label, label);
            ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].Columns.AutoFit();
            ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].EntireRow.AutoFit();
            // The children go on the row below the tuple's link.
            tupRowNo += 1;
            if (tuple.TupleChildren != null)
            {
                foreach (var item in tuple.TupleChildren)
                {
                    TupleRelation tr = new TupleRelation();
                    // ElementRef must split into at least three parts: for "a:b:c" the prefix is
                    // "a:b" and the name is "c"; with fewer parts the indexing throws
                    // IndexOutOfRangeException.
                    string[] strArr = item.ElementRef.Split(':');
                    string strPrefix = strArr[0] + ':' + strArr[1];
                    string strName = strArr[2];
                    var childTuple = taxoMana.GetHrefByPrefixNameForTuple(strPrefix, strName);

                    // A child with its own children is a nested tuple: its bold label takes the
                    // current row, and the recursive call places that tuple's leaves one row
                    // lower.
                    if (childTuple.TupleChildren != null)
                    {
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].Value2 = taxoMana.GetLabelValue(taxoMana.GetHrefById(childTuple.Id), "http://www.xbrl.org/2003/role/label");
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].Font.Bold = true;
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].WrapText = true;
                        tr.elementDetails = childTuple;
                        tr.hasChild = true;
                        if (paraTupRel != null)
                        {
                            tr.tupleRelation = paraTupRel.tupleRelation + ':' + taxoMana.GetHrefById(childTuple.Id);
                        }
                        else
                        {
                            tr.tupleRelation = taxoMana.GetHrefById(tuple.Id) + ':' + taxoMana.GetHrefById(childTuple.Id);
                        }

                        ws.Range[ExtensionMethods.Chr(colNo) + lyt.GetTupleHrefRow().ToString(), Type.Missing].Value2 = tr.tupleRelation;
                        // The call returns with tupRowNo back at this row but colNo moved past the
                        // nested tuple's leaves, so the next sibling starts in the next free
                        // column.
                        GenerateTupleChildLayout(childTuple, tr, ref lyt);
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].EntireRow.AutoFit();
                    }
                    else
                    {
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].Value2 = taxoMana.GetLabelValue(taxoMana.GetHrefById(childTuple.Id), "http://www.xbrl.org/2003/role/label");
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].Columns.AutoFit();
                        ws.Range[ExtensionMethods.Chr(colNo) + tupRowNo.ToString(), Type.Missing].WrapText = true;
                        tr.elementDetails = childTuple;
                        tr.hasChild = false;
                        if (paraTupRel != null)
                        {
                            tr.tupleRelation = paraTupRel.tupleRelation + ':' + taxoMana.GetHrefById(childTuple.Id);
                        }
                        else
                        {
                            tr.tupleRelation = taxoMana.GetHrefById(tuple.Id) + ':' + taxoMana.GetHrefById(childTuple.Id);
                        }

                        // Each leaf stores its full path in the relation row of its own column;
                        // GetTupleRangeFromStart later finds a tuple's columns by matching this
                        // text.
                        ws.Range[ExtensionMethods.Chr(colNo) + lyt.GetTupleRelationRow().ToString(), Type.Missing].Value2 = tr.tupleRelation;
                        // The layout's EndCol moves to one past this leaf's column, and the
                        // table's EndCol moves to this column.
                        lyt.EndCol = ExtensionMethods.Chr(colNo + 1);
                        lyt.TablePlaceholder.EndCol = ExtensionMethods.Chr(colNo);
                        colNo += 1;
                    }
                }

                // Example: a root at row 5 with leaves on row 6 gives layoutLastRow 6, table
                // placeholder rows 8 to 8 and layout EndRow 9. A shallower tuple handled later
                // leaves these values unchanged.
                if (layoutLastRow <= tupRowNo)
                {
                    layoutLastRow = tupRowNo;
                    lyt.TablePlaceholder.StartRow = layoutLastRow + 2;
                    lyt.TablePlaceholder.EndRow = layoutLastRow + 2;
                    lyt.EndRow = lyt.TablePlaceholder.EndRow + 1;
                }

                // Undoes the row step taken after the link so the caller continues on its own row.
                // When TupleChildren is null this is skipped, and tupRowNo stays one row lower.
                tupRowNo -= 1;
            }
        }

        /// <summary>
        /// Marks the layout with placeholder IDs and dotted borders. Markers go in STRCOL, one
        /// column left of StartCol, or ENDCOL, one column right of EndCol, and in rows one above
        /// StartRow and one below EndRow.
        /// </summary>
        public void GenerateIdsForLayout(LayoutDetails lyt)
        {
            int STRROW = lyt.StartRow - 1;
            int ENDROW = lyt.EndRow + 1;
            string STRCOL = ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.StartCol) - 1);
            string ENDCOL = ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.EndCol) + 1);
            int ACTSTRCOL = ExtensionMethods.Asc(lyt.GetActualStartCol());
            int ACTENDCOL = ExtensionMethods.Asc(lyt.GetActualEndCol());
            int ACTSTRROW = lyt.GetActualStartRow();
            int ACTENDROW = lyt.GetActualEndRow();

            // add the placeholder for tuple layout

            Placeholder ph = new Placeholder();
            // The tuple block spans from the layout's first row to TablePlaceholder.StartRow - 2,
            // the deepest leaf row; with the table at row 8, the block ends at row 6.
            ph.PlaceholderId = "#TUPLE#";
            ph.StartRow = layoutStrRow;
            ph.EndRow = lyt.TablePlaceholder.StartRow - 2;
            ph.StartCol = lyt.StartCol;
            ph.EndCol = lyt.TablePlaceholder.EndCol;
            lyt.Placeholders.Add(ph);

            // Every placeholder, including the tuple one just added, gets its ID in STRCOL on its
            // start row and is formatted over its own range.
            foreach (var phItem in lyt.Placeholders)
            {
                ws.Range[STRCOL + phItem.StartRow, Type.Missing].Value2 = phItem.PlaceholderId;
                Excel.Range rng = ws.Range[phItem.StartCol + phItem.StartRow.ToString(), phItem.EndCol + phItem.EndRow.ToString()];
                lyt.FormatRange(phItem, ref rng);
            }

            ws.Range[lyt.StartCol + layoutStrRow.ToString(), lyt.TablePlaceholder.EndCol + (lyt.TablePlaceholder.EndRow - 2).ToString()].Borders.LineStyle = Excel.XlLineStyle.xlDot;
            // The four corner markers sit diagonally outside the layout; with StartRow 5 and
            // EndRow 9 they go in rows 4 and 10.
            ws.Range[STRCOL + STRROW, Type.Missing].Value2 = "#LAYOUTSCSR#";
            ws.Range[ENDCOL + STRROW, Type.Missing].Value2 = "#LAYOUTECSR#";
            ws.Range[STRCOL + ENDROW, Type.Missing].Value2 = "#LAYOUTSCER#";
            ws.Range[ENDCOL + ENDROW, Type.Missing].Value2 = "#LAYOUTECER#";
            ws.Range[STRCOL + layoutStrRow.ToString(), Type.Missing].Value2 = "#TUPLE#";
            // Tags the tuple block's last row, pairing with the start tag written just above.
            ws.Range[STRCOL + (lyt.TablePlaceholder.StartRow - 2).ToString(), Type.Missing].Value2 = "#TUPLE#";
            // ENDROW - 1 equals lyt.EndRow, which is one row below the table placeholder.
            ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.StartCol) - 1) + (ENDROW - 1).ToString(), Type.Missing].Value2 = "#TABLE#";
            ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol) - 1) + (lyt.TablePlaceholder.StartRow - 1).ToString(), Type.Missing].Value2 = "#TABLE#";
            ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1) + STRROW.ToString(), Type.Missing].Value2 = "#TABLE#";
            ws.Range[lyt.TablePlaceholder.StartCol + lyt.TablePlaceholder.StartRow.ToString(), lyt.TablePlaceholder.EndCol + lyt.TablePlaceholder.EndRow.ToString()].Borders.LineStyle = Excel.XlLineStyle.xlDot;
            // Unlocking lets the table cells be edited once the sheet is protected; Locked has no
            // effect on an unprotected sheet.
            ws.Range[lyt.TablePlaceholder.StartCol + lyt.TablePlaceholder.StartRow.ToString(), lyt.TablePlaceholder.EndCol + lyt.TablePlaceholder.EndRow.ToString()].Locked = false;
        }
    }
}
