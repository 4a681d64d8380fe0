/*
 * Keeps label details for line items in a workbook sheet named "+LineItems", one row per item,
 * with range name, sheet, href, label role and label in columns A to E. GetLineItemData finds the
 * row for a named range on a sheet, or returns a blank item placed at the first free row.
 * SetLineItems writes an item back to its row, so the same pair serves for both update and append.
 * DeleteLineItems maps a cell to its sheet-level name and removes the matching rows through
 * ClearLineItems. Both scans read top-down and stop at the first empty cell in column A.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    public class CustomLineItem
    {
        #region Atributes

        private string _href;
        private string _labelrole;
        private string _label;

        public string href
        {
            get { return _href; }
            set { _href = value; }
        }

        public string labelRole
        {
            get { return _labelrole; }
            set { _labelrole = value; }
        }

        public string label
        {
            get { return _label; }
            set { _label = value; }
        }

        #endregion
        /// <summary>
        /// RangeName and SheetID form the lookup key in columns A and B; RowNo is the "+LineItems"
        /// row that SetLineItems writes to.
        /// </summary>
        public string RangeName;
        public string SheetID;
        public int RowNo;
                
        
        /// <summary>
        /// Writes the fields of Item, not of this instance, into row Item.RowNo. A missing sheet or
        /// any COM error returns false.
        /// </summary>
        public bool SetLineItems(CustomLineItem Item)
        {
            try
            {
                Worksheet wshlg = (Worksheet)CommonData._WORKBOOK.Sheets["+LineItems"];
                wshlg.get_Range("A" + Item.RowNo, Type.Missing).Value2 = Item.RangeName;
                wshlg.get_Range("B" + Item.RowNo, Type.Missing).Value2 = Item.SheetID;
                wshlg.get_Range("C" + Item.RowNo, Type.Missing).Value2 = Item.href;
                wshlg.get_Range("D" + Item.RowNo, Type.Missing).Value2 = Item.labelRole;
                wshlg.get_Range("E" + Item.RowNo, Type.Missing).Value2 = Item.label;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static CustomLineItem GetLineItemData(string shtName, string namedRange, int row, string column, ref Worksheet ws)
        {
            Worksheet wshlt = (Worksheet)CommonData._WORKBOOK.Sheets["+LineItems"];
            int i = 1;
            // Scans from row 1. A row with A filled but B empty is passed over, and the scan ends
            // at the first empty A cell or after row 65535.
            for (i = 1; i <= 65535; i++)
            {
                object objnrv = wshlt.get_Range("A" + i, Type.Missing).Value2;
                object objshn = wshlt.get_Range("B" + i, Type.Missing).Value2;
                if (objnrv != null && objshn != null)
                {
                    string nrvalue = objnrv.ToString();
                    string shtnm = objshn.ToString();
                    if (nrvalue == namedRange && shtnm == shtName)
                    {
                        CustomLineItem Itm=new CustomLineItem();
                        Itm.RangeName = nrvalue;
                        Itm.SheetID =shtnm;
                        Itm.RowNo = i;
                        Itm.href=Convert.ToString((object)((Range)wshlt.get_Range("C" + i, Type.Missing)).Value2);
                        Itm.labelRole=Convert.ToString((object)((Range)wshlt.get_Range("D" + i, Type.Missing)).Value2);
                        Itm.label=Convert.ToString((object)((Range)wshlt.get_Range("E" + i, Type.Missing)).Value2);
                        System.GC.Collect();
                        return Itm;
                    }
                }
                if (objnrv == null) { break; }
            }
            // With no match, i is where the scan stopped, which is the first empty row, so saving
            // this blank item appends it. For example, with rows 1 to 4 used, RowNo is 5.
            CustomLineItem res = new CustomLineItem()
            {
                RangeName = namedRange,
                SheetID = shtName,
                labelRole = "",
                href = "",
                label = "",
                RowNo = i
            };
            return res;
        }

        /// <summary>
        /// Finds the worksheet name whose referred range starts at the given row and column, takes
        /// the part of the name after '!', and clears that name's "+LineItems" rows. Names that
        /// cannot resolve to a range, or that have no '!', throw inside the inner try and are
        /// skipped. True is returned whether or not any name matched.
        /// </summary>
        public bool DeleteLineItems(int row, string column, ref Worksheet ws)
        {
            try
            {
                string WbName = "";
                string WksName = "";
                string RangeName = "";
                foreach (Name r in ws.Names)
                {
                    if (r != null)
                    {
                        try
                        {
                            WbName = r.Name.ToString();
                            Range Rr = r.RefersToRange;
                            if (Rr.Row == row && Rr.Column.Chr() == column)
                            {
                                // For example, "Sheet1!Rev_1" yields "Rev_1", which is matched
                                // against column A.
                                RangeName = r.Name.Split('!')[1];
                                WksName = ws.Name;
                                ClearLineItems(WksName, RangeName);
                                break;
                            }
                        }
                        catch
                        { }
                    }
                }
                return true;
            }
            catch { }
            return false;
        }       
                        
        /// <summary>
        /// Deletes each matching entry by removing its whole sheet row, which moves the rows below
        /// it up by one.
        /// </summary>
        public static void ClearLineItems(string shtName, string namedRange)
        {
            Worksheet wshlt = (Worksheet)CommonData._WORKBOOK.Sheets["+LineItems"];
            for (int i = 1; i <= 65535; i++)
            {
                
                object objnrv = wshlt.get_Range("A" + i, Type.Missing).Value2;
                object objshn = wshlt.get_Range("B" + i, Type.Missing).Value2;
                if (objnrv != null )
                {
                    string nrvalue = objnrv.ToString();
                    string shtnm = objshn.ToString();
                    if (nrvalue == namedRange && shtnm == shtName)
                    {
                        ((Range)wshlt.get_Range("A" + i, Type.Missing).EntireRow).Delete(Type.Missing);
                    }
                }
                if (objnrv == null) { break; }
            }
        }
    }
}
