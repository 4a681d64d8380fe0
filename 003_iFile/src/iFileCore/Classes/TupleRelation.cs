/*
 * Holds one element of a tuple layout: the taxonomy element, whether it has children, and its
 * relation path, the ':'-joined hrefs from the root tuple that TupleLayout writes into the sheet.
 * Two helpers read a sheet back: one finds the layout around a cell, and the other finds the run
 * of columns whose relation-row text contains a given path.
 */
using System;
using System.Windows.Forms;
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
    public class TupleRelation
    {
        private TaxonomyLoader.XsdElement elementDetailsField;
        private bool hasChildField;
        private string tupleRelationField;

        public TaxonomyLoader.XsdElement elementDetails
        {
            get
            {
                return elementDetailsField;
            }
            set
            {
                elementDetailsField = value;
            }
        }

        public bool hasChild
        {
            get
            {
                return hasChildField;
            }
            set
            {
                hasChildField = value;
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, set by the constructor.
        /// </summary>
        public string tupleRelation
        {
            get
            {
                return tupleRelationField;
            }
            set
            {
                tupleRelationField = value;
            }
        }

        public TupleRelation()
        {
            tupleRelation = String.Empty;
        }

        /// <summary>
        /// Loads the sheet's details by worksheet name and returns the layout that the
        /// LayoutEditorBL lookup matches for the cell at curCol, curRow.
        /// </summary>
        public LayoutDetails GetLayoutFromSheet(int curCol, int curRow, Excel.Worksheet sh)
        {
            SheetDetails sheetDetails = new SheetDetails();
            SheetEditorBL bl = new SheetEditorBL();
            LayoutEditorBL layoutbl = new LayoutEditorBL();
            sheetDetails = bl.GetSheetDetails(sh.Name, true, true);
            LayoutDetails returnLayout = layoutbl.GetLayoutForCell(ExtensionMethods.Chr(curCol), curRow, ref sheetDetails.Layouts);
            return returnLayout;
        }

        /// <summary>
        /// Returns the first and last column names of the run of relation-row cells containing
        /// tupleRel, scanning from the layout's StartCol. Contains is a substring test, so a parent
        /// path matches every descendant leaf. Example: StartCol 3, cells 3 to 5 holding "h1:h2",
        /// "h1:h2:h4" and "h1:h3", and tupleRel "h1:h2" give Chr(3) and Chr(4).
        /// </summary>
        public string[] GetTupleRangeFromStart(string tupleRel, Excel.Worksheet sh, int curCol, LayoutDetails lyt)
        {
            string[] tupleRange = new string[2];
            int colNo = ExtensionMethods.Asc(lyt.StartCol);
            int rowNo = lyt.GetTupleRelationRow();
            // Value2 of an empty cell is null, so it is read through Convert.ToString, which gives
            // an empty string for a blank cell in the relation row.
            while (!Convert.ToString((object)sh.Range[ExtensionMethods.Chr(colNo) + rowNo.ToString(), Type.Missing].Value2).Contains(tupleRel))
            {
                colNo += 1;
                // The scan stops once it passes EndCol, the last column it checks.
                if (colNo > ExtensionMethods.Asc(lyt.EndCol))
                {
                    break;
                }
            }
            // If no column matched, colNo is EndCol + 1 here, so the result is Chr(EndCol + 1)
            // followed by Chr(EndCol).
            tupleRange[0] = ExtensionMethods.Chr(colNo);
            // Stops at the first non-matching column, so only one contiguous run is returned.
            while (colNo <= ExtensionMethods.Asc(lyt.EndCol) && Convert.ToString((object)sh.Range[ExtensionMethods.Chr(colNo) + rowNo.ToString(), Type.Missing].Value2).Contains(tupleRel))
            {
                colNo += 1;
                if (colNo > ExtensionMethods.Asc(lyt.EndCol))
                {
                    break;
                }
            }
            tupleRange[1] = ExtensionMethods.Chr(colNo - 1);
            return tupleRange;
        }
    }
}
