/*
 * Reads period dates, unit, scale, identifier, language and return-code values from workbook
 * cells, and works out the dimension domains, primary element and local placeholder values that
 * apply to one cell of a layout. The workbook-level getters take a "Sheet!Cell" address from
 * CommonData._APPCONFIG, split it on '!', and read that cell of CommonData._WORKBOOK, so both must
 * be set before they are called. The layout-level methods take the worksheet and LayoutDetails by
 * ref and find header cells through the layout's placeholders or its domain and primary header
 * rows and columns. A custom datapoint stored for a cell takes precedence over the sheet headers
 * for domains and primary elements. The global date getters can also write back: when the
 * displayed date is shorter than ten characters, they rewrite the cell that their formula points
 * to.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Linq;
using iFile.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.Project
{
    /// <summary>
    /// Holds no state of its own; the reading methods go to the live workbook through Excel interop
    /// on each call, so results reflect the sheet at call time and nothing is cached between calls.
    /// </summary>
    class GetPlaceholderValue
    {

        //To Get GeneralStartDate
        public static DateTime GlobalCurrentStartDate()
        {

            // The configured address has the form "Sheet!Cell", for example "Setup!B4", which
            // splits into the sheet name "Setup" and the cell "B4".
            string strColumnName = CommonData._APPCONFIG.CurrentStartDate;
            string[] aStr = strColumnName.Split('!');
            // The current-period dates are read from Text, the value as Excel displays it, so
            // TryParse sees the cell's number format; the previous-period methods read Text as well.
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Text;
            // A null Text means there is nothing to parse, so the method falls through to
            // DateTime.MinValue.
            if (obj != null)
            {
                string globalStartDate = obj.ToString();
                DateTime dtGlbStartDate          = DateTime.MinValue;
                // TryParse uses the current culture, so "1/3/2020" gives 1 March or 3 January
                // depending on the machine. On failure it sets the out value to DateTime.MinValue,
                // and the return value is ignored.
                DateTime.TryParse(globalStartDate,out dtGlbStartDate);
                // A failed parse leaves year 1, which this check turns into MinValue. A real date
                // before 1900 is also reported as MinValue.
                if (dtGlbStartDate.Year < 1900)
                    return DateTime.MinValue;
                // Short displayed text such as "1/3/2020" (8 characters) triggers a rewrite of the
                // source cell in full dd/MM/yyyy form. Text that is already "01/03/2020" (10
                // characters) is left alone.
                if(globalStartDate.Length<10)
                {
                    // Reads the formula of the same configured cell to find where the date really
                    // lives. This branch needs that cell to hold a reference formula such as
                    // "='Start Data'!C5"; a plain constant has no '!' and would leave aStrFormula
                    // with a single element.
                    string strFormula=((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Formula.ToString();
                    string[] aStrFormula = strFormula.Split('!');
                     // Trace for "='Start Data'!C5": the split gives "='Start Data'" and "C5",
                     // Replace drops "=", and Trim removes the quotes, which leaves sheet "Start
                     // Data" and cell C5.
                     Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim('\'')]).get_Range(aStrFormula[1], Type.Missing);
                     // The date is written as a dd/MM/yyyy string into the referenced cell, for
                     // example "01/03/2020". The configured cell then shows the longer form, so
                     // the next call skips this branch.
                     rng.Value2 = dtGlbStartDate.ToString("dd/MM/yyyy");
                }
                // The date is returned as parsed from the original text, whether or not the
                // rewrite above ran.
                return dtGlbStartDate;
            }
            return DateTime.MinValue;
        }


        //To Get GeneralEndDate
        public static DateTime GlobalCurrentEndDate()
        {
            // Follows the same read, parse, range check and rewrite steps as the start-date
            // getter, using the CurrentEndDate address.
            string strColumnName = CommonData._APPCONFIG.CurrentEndDate;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Text;
            if (obj != null)
            {
                string strGlbEndDate= obj.ToString();
                // new DateTime() equals DateTime.MinValue, so the failure value matches the other
                // date getters.
                DateTime dtGlbEndDate=new DateTime();
                DateTime.TryParse(strGlbEndDate, out dtGlbEndDate);
                if (dtGlbEndDate.Year < 1900)
                    return DateTime.MinValue;
                // When the end-date text is shorter than ten characters, its formula target is
                // rewritten in dd/MM/yyyy form.
                if(strGlbEndDate.Length<10)
                {
                    string strFormula=((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Formula.ToString();
                    string[] aStrFormula=strFormula.Split('!');
                     // The sheet name is the formula text before '!' with "=" and single quotes
                     // stripped, as in the start-date getter.
                     Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim('\'')]).get_Range(aStrFormula[1], Type.Missing);
                     rng.Value2 = dtGlbEndDate.ToString("dd/MM/yyyy");
                }
                return dtGlbEndDate;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Maps a tag to a cell-reference formula built from the matching configured address. For
        /// example, "Current StartDate" with "Setup!B4" gives "=Setup!B4". Tag matching is exact
        /// and case-sensitive, and any unknown tag gives an empty string. Only the workbook
        /// configuration is read; the workbook itself is not touched.
        /// </summary>
        public static string GlobalDateFormula(string strTag)
        {
            string[] aStr = null;
            if (strTag == "Current StartDate")
            {
                // Only the first two parts of the split are used, so any text after a second '!'
                // in the configured address is dropped.
                aStr = CommonData._APPCONFIG.CurrentStartDate.Split('!');
                if(aStr!=null)
                    return "=" + aStr[0] +"!"+ aStr[1];
            }
            else if (strTag == "Current EndDate")
            {
                aStr = CommonData._APPCONFIG.CurrentEndDate.Split('!');
                if (aStr != null)
                    return "=" + aStr[0] + "!" + aStr[1];
            }
            else if (strTag == "Previous StartDate")
            {
                aStr = CommonData._APPCONFIG.PreviousStartDate.Split('!');
                if (aStr != null)
                    return "=" + aStr[0] + "!" + aStr[1];
            }
            else if (strTag == "Previous EndDate")
            {
                aStr = CommonData._APPCONFIG.PreviousEndDate.Split('!');
                if (aStr != null)
                    return "=" + aStr[0] + "!" + aStr[1];
            }
            else if(strTag=="PrevToPrev StartDate")
            {
                 aStr = CommonData._APPCONFIG.PrevToPrevStartDate.Split('!');
                if (aStr != null)
                    return "=" + aStr[0] + "!" + aStr[1];
            }
            else if(strTag=="PrevToPrev EndDate")
            {
                 aStr = CommonData._APPCONFIG.PrevToPrevEndDate.Split('!');
                if (aStr != null)
                    return "=" + aStr[0] + "!" + aStr[1];
            }
            // An empty string, not null, signals that no tag matched.
            return "";
        }

        //To Get Previous Start Date
        public static DateTime GlobalPreviousStartDate()
        {
            // Reads the PreviousStartDate address and then parses, range-checks and rewrites
            // exactly as the current-period getters do.
            string strColumnName = CommonData._APPCONFIG.PreviousStartDate;
            string[] aStr = strColumnName.Split('!');
            // Text gives the value as Excel displays it, like the current-period methods, so
            // TryParse and the length check see the cell's number format.
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Text;
            if (obj != null)
            {
                string globalPreviousStartDate = obj.ToString();
                DateTime dtPrevStartDate = DateTime.MinValue;
                // A failed parse leaves DateTime.MinValue, which the year check below passes
                // straight through as MinValue.
                DateTime.TryParse(globalPreviousStartDate,out dtPrevStartDate);
                if (dtPrevStartDate.Year < 1900)
                    return DateTime.MinValue;
                // Displayed text under ten characters makes the previous-period source cell be
                // rewritten as dd/MM/yyyy, just as for the current period.
                if(globalPreviousStartDate.Length<10)
                {
                    string strFormula=((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Formula.ToString();
                    string[] aStrFormula=strFormula.Split('!');
                     Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim('\'')]).get_Range(aStrFormula[1], Type.Missing);
                     rng.Value2 = dtPrevStartDate.ToString("dd/MM/yyyy");
                }
                return dtPrevStartDate;
            }
            return DateTime.MinValue;
        }

        //To Get Previous End Date
        public static DateTime GlobalPreviousEndDate()
        {
            // The previous-period end date uses the PreviousEndDate address with the same parse
            // and rewrite rules.
            string strColumnName = CommonData._APPCONFIG.PreviousEndDate;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Text;
            if (obj != null)
            {
                string globalPreviousEndDate = obj.ToString();
                DateTime dtPrevEndDate=DateTime.MinValue;
                DateTime.TryParse(globalPreviousEndDate,out dtPrevEndDate);
                if (dtPrevEndDate.Year < 1900)
                    return DateTime.MinValue;
                // As in the other date getters, this branch expects the configured cell to hold a
                // "=Sheet!Cell" formula.
                if(globalPreviousEndDate.Length<10)
                {
                    string strFormula= ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Formula.ToString();
                    string[] aStrFormula=strFormula.Split('!');
                    Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim('\'')]).get_Range(aStrFormula[1], Type.Missing);
                    rng.Value2 = dtPrevEndDate.ToString("dd/MM/yyyy");   
                }
                return dtPrevEndDate;
            }
            return DateTime.MinValue;
        }

        //To Get Previous To Previous Start Date 
        public static DateTime GlobalPreviousToPreviousStartDate()
        {
            // The PrevToPrevStartDate address is read and handled with the same steps as the
            // previous-period start date.
            string strColumnName = CommonData._APPCONFIG.PrevToPrevStartDate;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Text;
            if (obj != null)
            {
                string globalPreviousStartDate = obj.ToString();
                DateTime dtPrevStartDate = DateTime.MinValue;
                // The parse depends on the current culture, as in every global date getter here.
                DateTime.TryParse(globalPreviousStartDate,out dtPrevStartDate);
                if (dtPrevStartDate.Year < 1900)
                    return DateTime.MinValue;
                if(globalPreviousStartDate.Length<10)
                {
                    string strFormula=((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Formula.ToString();
                    string[] aStrFormula=strFormula.Split('!');
                     Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim('\'')]).get_Range(aStrFormula[1], Type.Missing);
                     rng.Value2 = dtPrevStartDate.ToString("dd/MM/yyyy");
                }
                return dtPrevStartDate;
            }
            return DateTime.MinValue;
        }

        //To Get Previous To Previous End Date
        public static DateTime GlobalPreviousToPreviousEndDate()
        {
            // The PrevToPrevEndDate address is read and handled with the same parse, range check
            // and rewrite steps.
            string strColumnName = CommonData._APPCONFIG.PrevToPrevEndDate;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Text;
            if (obj != null)
            {
                string globalPreviousEndDate = obj.ToString();
                DateTime dtPrevEndDate=DateTime.MinValue;
                DateTime.TryParse(globalPreviousEndDate,out dtPrevEndDate);
                if (dtPrevEndDate.Year < 1900)
                    return DateTime.MinValue;
                // A short displayed date makes the formula target be rewritten as dd/MM/yyyy.
                if(globalPreviousEndDate.Length<10)
                {
                    string strFormula= ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Formula.ToString();
                    string[] aStrFormula=strFormula.Split('!');
                    Range rng = ((Worksheet)CommonData._WORKBOOK.Sheets[aStrFormula[0].Replace("=", "").Trim('\'')]).get_Range(aStrFormula[1], Type.Missing);
                    rng.Value2 = dtPrevEndDate.ToString("dd/MM/yyyy");   
                }
                return dtPrevEndDate;
            }
            return DateTime.MinValue;
        }

        //To Get Global Unit
        public static string GlobalUnit()
        {
            // Reads Value2, the raw cell value, rather than Text, so number formatting does not
            // affect the string. A number such as 1000 comes back as "1000".
            string strColumnName = CommonData._APPCONFIG.GlobalUnit;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Value2;
            // An empty cell gives a null Value2, and the method then returns null rather than an
            // empty string.
            if (obj != null)
            {
                string globalUnit = obj.ToString();
                return globalUnit;
            }
            return null;
        }

        //To Get Global Scale
        public static string GlobalScale()
        {
            // Like GlobalUnit, this reads the raw Value2 of the configured GlobalScale cell.
            // GetPlaceholderCellValue also uses this value as its fallback.
            string strColumnName = CommonData._APPCONFIG.GlobalScale;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Value2;
            if (obj != null)
            {
                string globalScale= obj.ToString();
                return globalScale;
            }
            return null;
        }

        /// <summary>
        /// Returns the identifier cell as text. A purely numeric value is zero-padded to five
        /// digits, so 42 becomes "00042", while a value with any letter is returned unchanged.
        /// </summary>
        public static string GetIdentifier()
        {
            string strColumnName = CommonData._APPCONFIG.IdentifierCell;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Value2;
            if (obj != null)
            {
                string strIdentifier = obj.ToString();

                // The presence of any letter decides the case, so "AB12" is returned as is and
                // padding is skipped.
                if (strIdentifier.Any(x => char.IsLetter(x)))
                {

                }
                else
                {
                    // Value2 holds numbers as doubles, so 42 arrives as "42" and is padded to
                    // "00042". Values longer than five digits keep all their digits, and -7
                    // becomes "-00007". Text that is not an integer, such as "12.5" or "1-2",
                    // makes Convert.ToInt32 throw.
                    strIdentifier = Convert.ToInt32(strIdentifier).ToString("00000");
                }

                return strIdentifier;
            }
            return null;
        }

        /// <summary>
        /// Unlike the other getters, this one reads a fixed address, cell D16 on the sheet named
        /// "StartUp", rather than an address from the configuration.
        /// </summary>
        public static string GetReturnCode()
        {
            string strReturnCode = "D16";
            // Indexing Sheets by a name that does not exist throws from Excel interop instead of
            // returning null.
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets["StartUp"]).get_Range(strReturnCode, Type.Missing).Value2;
            if (obj != null)
            {
                string strCode = obj.ToString();
                return strCode;
            }
            return null;
        }

        public static string GetLanguageOption()
        {
            // Reads the raw value of the configured language cell and returns it as text, or null
            // when the cell is empty.
            string strColumnName = CommonData._APPCONFIG.LanguageCell;
            string[] aStr = strColumnName.Split('!');
            object obj = ((Worksheet)CommonData._WORKBOOK.Sheets[aStr[0]]).get_Range(aStr[1], Type.Missing).Value2;
            if (obj != null)
            {
                string strCode = obj.ToString();
                return strCode;
            }
            return null;
        }

        /// <summary>
        /// Finds the dimension domain elements for a cell. A custom datapoint's DimensionHref wins
        /// if it yields any non-empty element. Otherwise the left domain column at this row and the
        /// top domain row at this column are combined, with the column part first, and parsed. The
        /// result is null rather than an empty list when nothing remains.
        /// </summary>
        public static List<DomainElement> GetDimensionDomainForCell(string column, int row,ref Worksheet ws,ref LayoutDetails lytDet)
        {
            // Builds addresses by joining a column with a row. With a left domain column "C" and
            // row 12 it reads C12, and with column "F" and top domain row 5 it reads F5. Both
            // cells are read even when the custom datapoint is used later.
            object colDomain = ws.get_Range(lytDet.GetLeftDomainCol() + row, Type.Missing).Value2;
            object rowDomain = ws.get_Range(column + lytDet.GetTopDomainRow(), Type.Missing).Value2;
            string strDomainSource = "";

            // Looks up a custom datapoint stored for this layout, sheet and cell, which takes
            // precedence over the header cells.
            CustomRange rng= LayoutData.GetSingleCustomDatapoint(lytDet.LayoutName,column,row,ws.Name); 
            if(rng!=null && !string.IsNullOrEmpty(rng.DimensionHref))
            {
                strDomainSource = rng.DimensionHref;
                List<DomainElement> lstDomain=DomainElement.GetDomainList(strDomainSource);
                // Removes empty elements in place. Stepping count back after RemoveAt makes the
                // element that slid into the same index get checked too.
                for(int count=0;count<lstDomain.Count;count++)
                {
                    if(lstDomain[count].IsDomainElementEmpty())
                    {
                        lstDomain.RemoveAt(count);
                        count--;
                    }
                }
                // If the custom source gives no usable element, the method does not return here
                // and goes on to the header cells.
                if (lstDomain.Count != 0)
                    return lstDomain;
            }
                    


            // strDomainSource may still hold the custom href at this point, but it is overwritten
            // whenever the left header cell has a value.
            if (colDomain != null)
            {
                strDomainSource = colDomain.ToString();
            }
            if (rowDomain != null)
            {
                // With both headers present the result is "<left>" + S_DimCom + "<top>". With only
                // the top header, its text is used alone.
                if(strDomainSource=="")
                strDomainSource = rowDomain.ToString();
                else
                strDomainSource = strDomainSource + DomainElement.S_DimCom + rowDomain.ToString();
            }

            // An empty source means neither header had a value, and the method returns null.
            if (strDomainSource != "")
            {
                List<DomainElement> lstDomain = DomainElement.GetDomainList(strDomainSource);
                for (int count = 0; count < lstDomain.Count; count++)
                {
                    if (lstDomain[count].IsDomainElementEmpty())
                    {
                        lstDomain.RemoveAt(count);
                        count--;
                    }
                }
                // Callers receive null, never an empty list, when every element is empty.
                if (lstDomain.Count == 0)
                    return null;
                else
                    return lstDomain;
            }
            return null;

        }

        /// <summary>
        /// Uses only the left domain column at the given row, with no custom-datapoint override and
        /// no top header. The column argument is not read.
        /// </summary>
        public static List<DomainElement> GetLeftDimensionDomainForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object colDomain = ws.get_Range(lytDet.GetLeftDomainCol() + row, Type.Missing).Value2;
            string strDomainSource = "";
            if (colDomain != null)
            {
                strDomainSource = colDomain.ToString();
                List<DomainElement> lstDomain = DomainElement.GetDomainList(strDomainSource);
                // Drops empty elements in place, backing up the index after each removal so that
                // no element is skipped.
                for (int count = 0; count < lstDomain.Count; count++)
                {
                    if (lstDomain[count].IsDomainElementEmpty())
                    {
                        lstDomain.RemoveAt(count);
                        count--;
                    }
                }
                if (lstDomain.Count == 0)
                    return null;
                else
                    return lstDomain;
            }
            return null;
        }

        /// <summary>
        /// Uses only the top domain row at the given column, with no custom-datapoint override. It
        /// returns null when the header is empty or every parsed element is empty.
        /// </summary>
        public static List<DomainElement> GetTopDimensionDomainForCell(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object rowDomain = ws.get_Range(column + lytDet.GetTopDomainRow(), Type.Missing).Value2;
            string strDomainSource = "";
            if (rowDomain != null)
            {
                strDomainSource = rowDomain.ToString();
                List<DomainElement> lstDomain = DomainElement.GetDomainList(strDomainSource);
                // The same in-place removal of empty elements as the left-header variant.
                for (int count = 0; count < lstDomain.Count; count++)
                {
                    if (lstDomain[count].IsDomainElementEmpty())
                    {
                        lstDomain.RemoveAt(count);
                        count--;
                    }
                }
                if (lstDomain.Count == 0)
                    return null;
                else
                {
                    return lstDomain;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the primary element for a cell. A custom datapoint's PrimaryHref comes first.
        /// Otherwise, if only one of the left or top primary headers has a value, that one is used.
        /// When both have values, the header whose cell carries a priority comment wins, and if
        /// neither does the method returns null. The returned element always has its Column and Row
        /// set to the cell passed in.
        /// </summary>
        public static PrimaryElement GetPrimaryElementForCell(string column, int row,ref Worksheet ws,ref LayoutDetails lytDet,Placeholder prPlc)
        {
            object colPrimary = ws.get_Range(lytDet.GetLeftPrimaryCol() + row, Type.Missing).Value2;
            object rowPrimary = ws.get_Range(column + lytDet.GetTopPrimaryRow(), Type.Missing).Value2;
            // The priority-comment cells are fixed per layout: the left header at the table's
            // first row and the top header at the table's first column, not the headers of this
            // particular cell.
            Range rngLeft = ws.get_Range(lytDet.GetLeftPrimaryCol() + lytDet.TablePlaceholder.StartRow, Type.Missing);
            Range rngTop = ws.get_Range(lytDet.TablePlaceholder.StartCol + lytDet.GetTopPrimaryRow(), Type.Missing);
            string strPrimarySource = "";
            PrimaryElement prEl = new PrimaryElement();

            // The custom-datapoint lookup uses the same key as in GetDimensionDomainForCell:
            // layout name, column, row and sheet name.
            CustomRange rng = LayoutData.GetSingleCustomDatapoint(lytDet.LayoutName, column, row, ws.Name); 
            if(rng!=null && !string.IsNullOrEmpty(rng.PrimaryHref))
            {
                prEl.SetElHrfLabRol(rng.PrimaryHref);
                prEl.Column = column;
                prEl.Row = row;
                return prEl;
            }           

            // When both headers are set, the left header is checked first, so it wins if both
            // header cells carry priority comments.
            if (colPrimary != null && rowPrimary != null)
            {
                if (CommentData.HasPriorityComment(ref rngLeft))
                {
                    strPrimarySource = colPrimary.ToString();
                    prEl.SetElHrfLabRol(strPrimarySource);
                    prEl.Column = column;
                    prEl.Row = row;
                    return prEl;
                }
                else if (CommentData.HasPriorityComment(ref rngTop))
                {
                    strPrimarySource = rowPrimary.ToString();
                    prEl.SetElHrfLabRol(strPrimarySource);
                    prEl.Column = column;
                    prEl.Row = row;
                    return prEl;
                }
            }
            else if (colPrimary != null)
            {
                strPrimarySource = colPrimary.ToString();
                prEl.SetElHrfLabRol(strPrimarySource);
                prEl.Column = column;
                prEl.Row = row;
                return prEl;
            }
            else if (rowPrimary != null)
            {
                strPrimarySource = rowPrimary.ToString();
                prEl.SetElHrfLabRol(strPrimarySource);
                prEl.Column = column;
                prEl.Row = row;
                return prEl;
            }
            // Reached when no header has a value, or when both have values but neither priority
            // cell has a priority comment.
            return null;
        }


        //To Get LayoutStartDate
        public static DateTime GetLayoutStartDate(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object obj = null;

            // Uses the first placeholder whose id is "#GLSTDT#", and returns MinValue when the
            // layout has none.
            Placeholder prPlc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLSTDT#");
            if (prPlc == null)
                return DateTime.MinValue;
            // Reads Value2, the raw value, rather than Text as the global date getters do, so
            // parsing sees the unformatted cell content. There is no year-1900 check here.
            obj = ws.get_Range(prPlc.StartCol + prPlc.StartRow, prPlc.EndCol + prPlc.EndRow).Value2;
            if (obj != null)
            {
                string glblStartDate = obj.ToString();
                DateTime strtDate = DateTime.MinValue;
                // A failed parse leaves DateTime.MinValue, which is then returned.
                DateTime.TryParse(glblStartDate,out strtDate);
                return strtDate;
            }
            return DateTime.MinValue;

        }

        //To Get LayoutEndDate
        public static DateTime GetLayoutEndDate(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object obj = null;
            // Uses the first placeholder with id "#GLENDT#", and returns MinValue when it is
            // absent.
            Placeholder prPlc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLENDT#");
            if (prPlc == null)
                return DateTime.MinValue;

            obj = ws.get_Range(prPlc.StartCol + prPlc.StartRow, prPlc.EndCol + prPlc.EndRow).Value2;
            if (obj != null)
            {
                string glblEndDate = obj.ToString();
                DateTime endDate = DateTime.MinValue;
                // Parses with the current culture, and a failed parse yields DateTime.MinValue.
                DateTime.TryParse(glblEndDate, out endDate);
                return endDate;
            }
            return DateTime.MinValue;

        }

        /// <summary>
        /// Reads the placeholder's value for Excel's active cell, not for a passed-in cell. A
        /// vertical placeholder gives its own column at the active row, and a horizontal one gives
        /// the active column at its own row. If that cell is empty or the orientation is neither,
        /// the workbook-level GlobalScale value is returned, or null.
        /// </summary>
        public static string GetPlaceholderCellValue(ref Worksheet ws,ref Placeholder plc,ref LayoutDetails lytDet)
        {
            object obj = null;



            Range rng = ws.Application.ActiveCell;
            // The active cell's column number goes through Chr so that it can be joined with a row
            // into an address.
            string colName = rng.Column.Chr();
            int row = rng.Row;

            if (lytDet.IsPlaceholderVertical(plc))
            {
                // Example: a vertical placeholder in column D with the active cell at row 15 reads
                // D15.
                obj = ws.get_Range(plc.StartCol + row, Type.Missing).Value2;
            }
            else if (lytDet.IsPlaceholderHorizontal(plc))
            {
                // Example: a horizontal placeholder at row 3 with the active cell in column G
                // reads G3.
                obj = ws.get_Range(colName + plc.StartRow, Type.Missing).Value2;
            }
            if (obj != null)
            {
                    string placeholderCellValue = obj.ToString();
                    return placeholderCellValue;
                
            }
            // The fallback is the global scale value whatever kind of placeholder plc is.
            obj = GlobalScale();
            if (obj != null)
            {
                string scale = obj.ToString();
                
                    return scale;
                
            }
            else
            {
                return null;
            }
        }

        //To Get Layout Scale
        public static string GetLayoutScale(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object obj = null;

            // Missing "#GLSCL#" placeholder returns an empty string, while an empty placeholder
            // cell returns null, so callers can tell the two cases apart.
            Placeholder prPlc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLSCL#");
            if (prPlc == null)
                return "";

          
                // Reads from the placeholder's start cell to its end cell. Value2 holds one value
                // only when these are the same cell.
                obj = ws.get_Range(prPlc.StartCol + prPlc.StartRow, prPlc.EndCol + prPlc.EndRow).Value2;
                if (obj != null)
                {
                    string layoutScale = obj.ToString();

                    
                        return layoutScale;
                    }

                    return null;
                }

        //To Get Layout Unit
        public static string GetLayoutUnit(ref Worksheet ws, ref LayoutDetails lytDet)
        {
            object obj = null;

            // Missing "#GLUN#" placeholder returns an empty string, and an empty cell returns
            // null, as in GetLayoutScale.
            Placeholder prPlc = lytDet.Placeholders.Find(p => p.PlaceholderId == "#GLUN#");
            if (prPlc == null)
                return "";
           
                // The raw Value2 of the placeholder range is returned as text.
                obj = ws.get_Range(prPlc.StartCol + prPlc.StartRow, prPlc.EndCol + prPlc.EndRow).Value2;
                if (obj != null)
                {
                    string layoutUnit = obj.ToString();
                   
                        return layoutUnit;
                    }

                    return null;
                }

        //To Get Local StartDate
        public static DateTime GetLocalStartDate(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Collects every "#STDT#" placeholder. With none it returns MinValue. With exactly
            // two, the first in list order is used, and a null first entry returns
            // DateTime.MaxValue.
            List<Placeholder> lstPlc = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#STDT#");
            object obj = null;
            if(lstPlc.Count==0)
            {
                return DateTime.MinValue;
            }
            else if (lstPlc.Count > 0)
            {
                Placeholder prPlc=null;
                if(lstPlc.Count==1)
                prPlc=lstPlc[0];
                else if(lstPlc.Count==2)
                {
                    Placeholder prTopStDt=lstPlc[0];
                    if (prTopStDt==null)
                    {
                        return DateTime.MaxValue;
                    }
                    else
                    prPlc = prTopStDt;
                }

                // Vertical placeholders give their own column at the cell's row, for example
                // StartCol "B" and row 12 give B12. Horizontal ones give the cell's column at
                // their own row, for example column "F" and StartRow 4 give F4.
                if (lytDet.IsPlaceholderVertical(prPlc))
                {
                
                    obj = ws.get_Range(prPlc.StartCol + row, Type.Missing).Value2;
                }
                else if(lytDet.IsPlaceholderHorizontal(prPlc))
                {

                    obj = ws.get_Range(column + prPlc.StartRow, Type.Missing).Value2;
                }
            }
            // An orientation that is neither vertical nor horizontal leaves obj null, so the
            // result is MinValue.
            if (obj != null)
            {
                string locstDate = obj.ToString();
                DateTime strtDate = DateTime.MinValue;
                // A failed parse gives DateTime.MinValue.
                DateTime.TryParse(locstDate,out strtDate);
                return strtDate;

            }
            return DateTime.MinValue;
        }

        //To Get Local EndDate
        public static DateTime GetLocalEndDate(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Uses the same selection rules as GetLocalStartDate, applied to "#ENDT#"
            // placeholders, including MaxValue for a null first entry when there are two matches.
            List<Placeholder> lstPlc = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#ENDT#");
            object obj = null;
            if (lstPlc.Count == 0)
            {
                return DateTime.MinValue;
            }
            else if (lstPlc.Count > 0)
            {
                Placeholder prPlc = null;
                if (lstPlc.Count == 1)
                    prPlc = lstPlc[0];
                else if (lstPlc.Count == 2)
                {
                    Placeholder prTopStDt = lstPlc[0];
                    if (prTopStDt == null)
                    {
                        return DateTime.MaxValue;
                    }
                    else
                        prPlc = prTopStDt;
                }

                // The address is the placeholder column at the cell's row for vertical
                // placeholders, or the cell's column at the placeholder row for horizontal ones.
                if (lytDet.IsPlaceholderVertical(prPlc))
                {
                    obj = ws.get_Range(prPlc.StartCol + row, Type.Missing).Value2;
                }
                else if (lytDet.IsPlaceholderHorizontal(prPlc))
                {
                    obj = ws.get_Range(column + prPlc.StartRow, Type.Missing).Value2;
                }
            }

            if (obj != null)
            {
                string locEndDate = obj.ToString();
                DateTime endDate = DateTime.MinValue;
                // Culture-dependent parse; failure returns DateTime.MinValue.
                DateTime.TryParse(locEndDate,out endDate);
                return endDate;

            }
            return DateTime.MinValue;

        }

        //To Get Local Scale
        public static string GetLocalScale(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Chooses among "#SCL#" placeholders as the local date getters do. No match returns
            // null, but a null first entry among two matches returns an empty string.
            List<Placeholder> lstPlc = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#SCL#");

            object obj = null;
            if(lstPlc.Count==0)
            {
                return null;
            }
            else if(lstPlc.Count > 0)
            {
                Placeholder prPlc = null;
                if (lstPlc.Count == 1)
                    prPlc = lstPlc[0];
                else if (lstPlc.Count == 2)
                {
                    Placeholder prTopStDt = lstPlc[0];
                    if (prTopStDt == null)
                    {
                       return "";
                    }
                    else
                        prPlc = prTopStDt;
                }

                // The vertical and horizontal addressing matches the local date getters, so the
                // scale is taken from the row or column that lines up with the cell.
                if (lytDet.IsPlaceholderVertical(prPlc))
                {
                
                    obj = ws.get_Range(prPlc.StartCol + row, Type.Missing).Value2;
                }
                else if(lytDet.IsPlaceholderHorizontal(prPlc))
                {

                    obj = ws.get_Range(column + prPlc.StartRow, Type.Missing).Value2;
                }
            }
            // An empty scale cell, or an orientation that is neither, returns null rather than
            // falling back to a layout or global scale.
            if (obj != null)
            {
                string locScale = obj.ToString();
                
                    return locScale;

                }
                return null;
            }

        //To Get Local Unit
        public static string GetLocalUnit(string column, int row, ref Worksheet ws, ref LayoutDetails lytDet)
        {
            // Chooses among "#UN#" placeholders with the same rules as GetLocalScale: null for no
            // match, and an empty string for a null first entry among two.
            List<Placeholder> lstPlc = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#UN#");
            object obj = null;
            if(lstPlc.Count==0)
            {
                return null;
            }
            else if(lstPlc.Count > 0)
            {
                Placeholder prPlc=null;
                if (lstPlc.Count == 1)
                    prPlc = lstPlc[0];
                else if (lstPlc.Count == 2)
                {
                    Placeholder prTopStDt = lstPlc[0];
                    if (prTopStDt == null)
                    {
                       return "";
                    }
                    else
                        prPlc = prTopStDt;
                }

                // Reads the unit from the placeholder's column at the cell's row, or from the
                // cell's column at the placeholder's row.
                if (lytDet.IsPlaceholderVertical(prPlc))
                {
                
                    obj = ws.get_Range(prPlc.StartCol + row, Type.Missing).Value2;
                }
                else if(lytDet.IsPlaceholderHorizontal(prPlc))
                {

                    obj = ws.get_Range(column + prPlc.StartRow, Type.Missing).Value2;
                }
            }
            // An empty unit cell returns null, and the value is otherwise returned as raw text.
            if (obj != null)
            {
                string locUnit = obj.ToString();
                
                    return locUnit;
                }
                return null;
            }
 
        //Check If Inside Table 
        public static bool IsPlaceholderInsideTable(string column, int row,ref LayoutDetails lytDetails)
        {
            // Columns are compared through the values that Asc gives for each column name, and
            // rows are compared directly.
            if (column.Asc() < lytDetails.TablePlaceholder.StartCol.Asc() || column.Asc() > lytDetails.TablePlaceholder.EndCol.Asc() ||
           row < lytDetails.TablePlaceholder.StartRow || row > lytDetails.TablePlaceholder.EndRow)
            {
                return false;
            }
            else
                return true;

        }



    }
}
