/*
 * Splits report data tables into page-width pieces and scans Excel layout rows for the report
 * generator. SplitDataTable repeats the leading key columns on each piece, fills the rest with as
 * many data columns as the page width allows, and copies the rows across through CopyColumns.
 * ReturnAbstract and ReturnHiddenValueRow walk the rows of the #PRIM# placeholder, read the
 * concept in column A up to any '@', and collect row numbers either for abstract taxonomy elements
 * or for elements listed as hidden. Other helpers choose landscape layout from the sheet heading
 * and report name, turn &nbsp; runs into an indentation value, and find the notes abstract row.
 * The static lists and dictionaries declared at the top are shared by every instance of the class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;

using iFile.iFileCore.Classes;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using TaxonomyLoader;
using TreeViewDataGrid;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        public bool ReviewCopy = false;
        StringBuilder TextualNotes = new StringBuilder();
        StringBuilder HtmlFootNotes = new StringBuilder();
        StringBuilder FinStatements = new StringBuilder();
        public int cntr = 1;
        public int cntrAsc = 1;

        /// <summary>
        /// Static, so this flag and the DataSet lists that follow exist once per process and are
        /// shared by every ActionReportGenerator instance.
        /// </summary>
        public static bool DraftCopy = false;
        public static List<DataSet> FULLSETOFFIN = new List<DataSet>();

        public static List<DataSet> FILLEDDATASET = new List<DataSet>();
        public static List<DataSet> BLANKDATASET = new List<DataSet>();

        public static List<DataSet> FULLNOTCOMPLETE = new List<DataSet>();
        public static List<DataSet> FULLCOMPLETE = new List<DataSet>();
        public static List<DataSet> FULLSETOFDETAILS = new List<DataSet>();

        public static Dictionary<string, string> textblockDict = null;
        public static Dictionary<string, string> fullSetTextblockDict = null;
        public static List<string> _ListofTextblocksIfMinimum = null;

        public static Dictionary<string, string> notesTextblockDict = null;
        public static DataTable NotesDataTable = null;
        public static List<string> sheetList = new List<string>();

        /// <summary>
        /// Static text control shared by all instances; it stays null until some code assigns it.
        /// </summary>
        private static TXTextControl.TextControl tc = null;

        /// <summary>
        /// Returns one table per page: each holds the first noOfCols columns followed by the next
        /// block of data columns. With 7 columns, noOfCols 2 and portrait layout, each page takes 2
        /// data columns, giving the column sets (0,1,2,3), (0,1,4,5) and (0,1,6).
        /// </summary>
        public List<DataTable> SplitDataTable(DataTable dt, int noOfCols, bool showLandScape)
        {
            int maxNoOfColumn = 0;
            // Both branches set four columns per page, so the taxonomy check does not change the
            // width in portrait layout.
            if (CommonData._CurrTaxonomyVersion.ToLower().StartsWith("fsh"))
            {
                maxNoOfColumn = 4;
            }
            else
            {
                maxNoOfColumn = 4;
            }
            // Landscape replaces the width with seven, whatever the taxonomy.
            if (showLandScape)
                maxNoOfColumn = 7;

            List<DataTable> lstDt = new List<DataTable>();

            // If noOfCols is equal to or larger than maxNoOfColumn, each page still takes one
            // data column, so the loop below always advances.
            int noOfTable = Math.Max(1, maxNoOfColumn - (noOfCols));

            // i is the 1-based position of the first data column on this page, counted after the
            // key columns. It advances by one page width until every data column has been covered.
            for (int i = 1; i <= dt.Columns.Count - (noOfCols); i += noOfTable)
            {
                List<string> listOfColumns = new List<string>();

                DataTable table = new DataTable();

                for (int k = 0; k < noOfTable; k++)
                {
                    // The key columns are added only on the first pass, so they appear once, ahead
                    // of the data columns.
                    if (k == 0)
                    {
                        for (int j = 0; j < noOfCols; j++)
                        {
                            listOfColumns.Add(dt.Columns[j].ColumnName);
                            table.Columns.Add(dt.Columns[j].ColumnName);

                        }
                    }
                    // Skips positions past the last column, which leaves the final page short, as
                    // with column 7 in the example above.
                    if (!(i + k + (noOfCols - 1) >= dt.Columns.Count))
                    {
                        listOfColumns.Add(dt.Columns[i + k + (noOfCols - 1)].ColumnName);
                        table.Columns.Add(dt.Columns[i + k + (noOfCols - 1)].ColumnName);
                    }
                }
                

                // Runs after the column list is complete, because CopyColumns writes into dest
                // columns by name and needs them to exist.
                CopyColumns(dt, table, listOfColumns);

                lstDt.Add(table);
            }
            return lstDt;
        }
        /// <summary>
        /// Returns true only for the AR package, and only for these heading and report pairs: AR1
        /// with sections D or E, AR2 with sections C or D, and AR3 with sections D or E. Headings
        /// are compared in lower case and must begin with a leading space.
        /// </summary>
        public bool isLandscape(string sheetHeading)
        {
            string reportName = iFile.iFileCore.Classes.FilingInformationElementData.GetValue(iFile.iFileCore.Classes.FilingInfoConstant.ReportNameElement);
            if (CommonData._PackageName == "AR")
            {
                if ((sheetHeading.ToLower().StartsWith(" section d") || sheetHeading.ToLower().StartsWith(" section e")) && (reportName == "AR1"))
                    return true;
                if ((sheetHeading.ToLower().StartsWith(" section c") || sheetHeading.ToLower().StartsWith(" section d")) && (reportName == "AR2"))
                    return true;
                if ((sheetHeading.ToLower().StartsWith(" section d") || sheetHeading.ToLower().StartsWith(" section e")) && (reportName == "AR3"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends one dest row for each source row, in source order, copying only the named
        /// columns. Every name must already be a column of both tables.
        /// </summary>
        private void CopyColumns(DataTable source, DataTable dest, List<String> columns)
        {

            foreach (DataRow dr in source.Rows)
            {

                DataRow newRow = dest.NewRow();

                foreach (string col in columns)
                {
                    newRow[col] = dr[col];
                }
                // Keeps a row's error text on the copy so that it travels with the split page.
                if (dr.RowError != string.Empty)
                {
                    newRow.RowError = dr.RowError;
                }
                dest.Rows.Add(newRow);

            }


        }
        /// <summary>
        /// Returns true as soon as any cell in colIndex, from startRow down, has non-empty text.
        /// Otherwise it returns false, which includes a table with fewer than two columns, where
        /// the outer loop never runs.
        /// </summary>
        private bool IsColumnEmpty(DataTable source, int colIndex, int startRow)
        {
            for (int i = 1; i < source.Columns.Count; i++)
            {
                for (int j = startRow; j < source.Rows.Count; j++)
                {
                    if (source.Rows[j][colIndex].ToString() != string.Empty)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// List.Find gives the first placeholder with a matching id, or null when none matches.
        /// </summary>
        private Placeholder ReturnPlaceHolderForType(LayoutDetails lyt, string pId)
        {
            Placeholder ph = lyt.Placeholders
                             .Find(delegate (Placeholder p)
                             { return p.PlaceholderId == pId; });
            return ph;
        }

        /// <summary>
        /// Returns the row numbers, as strings, of rows in the #PRIM# placeholder whose column-A
        /// concept resolves to an abstract taxonomy element. The list is empty when there is no
        /// such placeholder.
        /// </summary>
        public static List<string> ReturnAbstract(LayoutDetails lyt, Worksheet ws)
        {
            List<string> lst = new List<string>();
            Placeholder ph = lyt.GetPrecedencePlaceholder("#PRIM#");
            if (ph != null)
            {
                for (int startRow = ph.StartRow; startRow <= ph.EndRow; startRow++)
                {
                    string ConceptName = Convert.ToString(((Worksheet)ws).Range["A" + startRow.ToString()].Value2);
                    // An empty cell comes back null; mapping it to an empty string lets the Split
                    // below run.
                    if (ConceptName == null) ConceptName = string.Empty;

                    // Keeps the text before the first '@', or the whole string when there is no
                    // '@'.
                    string[] parts = ConceptName.Split('@');
                    ConceptName = parts[0];
                    TaxonomyManaging tm = new TaxonomyManaging();


                    TaxonomyLoader.XsdElement tls = tm.GetElementDetailByHref(ConceptName);
                    if (tls != null)
                    {
                        if (tls.IsAbstract)
                        {
                            lst.Add(startRow.ToString());
                        }
                    }
                }

            }
            return lst;
        }

        /// <summary>
        /// Same row scan as ReturnAbstract, but it collects rows whose concept's ElementId()
        /// appears in CommonData.lstHideElementValueInReport.
        /// </summary>
        public static List<string> ReturnHiddenValueRow(LayoutDetails lyt, Worksheet ws)
        {
            List<string> lst = new List<string>();
            Placeholder ph = lyt.GetPrecedencePlaceholder("#PRIM#");
            if (ph != null)
            {
                for (int startRow = ph.StartRow; startRow <= ph.EndRow; startRow++)
                {
                    string ConceptName = Convert.ToString(((Worksheet)ws).Range["A" + startRow.ToString()].Value2);
                    if (ConceptName == null) ConceptName = string.Empty;

                    string[] parts = ConceptName.Split('@');
                    ConceptName = parts[0];

                    if (CommonData.lstHideElementValueInReport.Contains(ConceptName.ElementId()))
                    {
                        lst.Add(startRow.ToString());
                    }
                }

            }
            return lst;
        }

        /// <summary>
        /// Ten units per &amp;nbsp; occurrence, returned as text: "&amp;nbsp;&amp;nbsp;Cash" gives
        /// "20", and text without any gives "0".
        /// </summary>
        private string GetIndentationLevel(string str)
        {
            int occurance = CountStringOccurrences(str, "&nbsp;");
            if (occurance > 0)
            {
                occurance = occurance * 10;
            }
            return occurance.ToString();
        }
        /// <summary>
        /// Counts matches that do not overlap, because the search restarts after each match: "aaaa"
        /// with "aa" gives 2, not 3.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            // Loop through all instances of the string 'text'.
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }
        /// <summary>
        /// Returns the first row between the layout's StartRow and EndRow whose column-A text
        /// contains the notes abstract name.
        /// </summary>
        private int GetNoteAbstractStart(Worksheet ws, LayoutDetails lyt)
        {
            List<string> lst = new List<string>();
            for (int startRow = lyt.StartRow; startRow <= lyt.EndRow; startRow++)
            {
                string ConceptName = Convert.ToString(((Worksheet)ws).Range["A" + startRow.ToString()].Value2);
                if (!string.IsNullOrEmpty(ConceptName))
                {

                    if (ConceptName.Contains("DisclosuresInNotesToFinancialStatementsAbstract"))
                    {
                        return startRow;
                    }
                }
            }
            // Falls back to row 31 when no row matches.
            return 31;
        }
    }
}
