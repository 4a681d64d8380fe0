/*
 * Checks that a balance sheet in the workbook balances, comparing total assets with total equity
 * and liabilities in each column of its table. DataValidation picks one of two known statement
 * sheets and reads the sheet's layout to learn which taxonomy element each row carries. It finds
 * both totals per column and records a message for each column where they differ. It returns false
 * when any column differs or lacks a total, and true otherwise, including when neither sheet is
 * shown.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

using iFile.Classes;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package.InsGen
{
    class ValidateData
    {
        /// <summary>
        /// Holds the mismatch messages of the last DataValidation call; it is reset at the start of
        /// each call.
        /// </summary>
        public string ErrorString = "";
        public bool DataValidation()
        {
          
                ErrorString = "";

                Worksheet ws = null;
                bool hasSheet = false;
                // The first sheet name is preferred; a missing or hidden sheet, or any failure
                // while looking it up, leaves hasSheet false and the second name is tried.
                try
                {
                    ws = CommonData._WORKBOOK.Sheets["Financial Pos Ord of Liq"] as Worksheet;
                    if (ws.Visible == XlSheetVisibility.xlSheetVisible)
                        hasSheet = true;
                }
                catch{}
               
                if (!hasSheet)
                {
                    try
                    {
                        ws = CommonData._WORKBOOK.Sheets["Financial Pos Curr Non Curr"] as Worksheet;
                        if (ws.Visible == XlSheetVisibility.xlSheetVisible)
                            hasSheet = true;
                    }
                    catch { }
                }

                // With neither statement sheet visible there is nothing to compare, so validation
                // passes.
                if (!hasSheet)
                    return true;
                

              
                SheetEditorBL seb = new SheetEditorBL();
                SheetDetails crSheet = seb.GetSheetDetails(ws.Name, true, true);
                // Only the sheet's first layout is checked; its table placeholder bounds the cells
                // scanned, and the #PRIM# placeholder gives the column whose cell in a row is
                // quoted in messages.
                LayoutDetails l = crSheet.Layouts[0];
                Placeholder prim = l.GetPrecedencePlaceholder("#PRIM#");

                ////----- checking the assets and equities are equal --------
                for (int c = l.TablePlaceholder.StartCol.Asc(); c <= l.TablePlaceholder.EndCol.Asc(); c++)
                {
                    Range assets = null;
                    Range ltandeq = null;
                    // Each cell is mapped to its primary element; if several rows match one total,
                    // the last row scanned wins. Equity and liabilities is accepted either as the
                    // IFRS total-labelled element or as the sca-rep total element with a standard
                    // label.
                    for (int r = l.TablePlaceholder.StartRow; r <= l.TablePlaceholder.EndRow; r++)
                    {
                      PrimaryElement p = GetPlaceholderValue.GetPrimaryElementForCell(c.Chr(), r, ref ws, ref l, prim);

                      if (p.ElHref == "ifrs-cor_2011-03-25.xsd#ifrs_Assets" && p.LabelRole == "http://www.xbrl.org/2003/role/totalLabel")
                      {
                          assets = ws.get_Range(c.Chr() + r, Type.Missing);
                      }

                      if (p.ElHref == "ifrs-cor_2011-03-25.xsd#ifrs_EquityAndLiabilities" && p.LabelRole == "http://www.xbrl.org/2003/role/totalLabel")
                      {
                          ltandeq = ws.get_Range(c.Chr() + r, Type.Missing);
                      }

                      if (p.ElHref == "sca-rep-cor_2011-03-31.xsd#sca-rep_TotalEquityPolicyholdersFundAndLiabilities" && p.LabelRole == "http://www.xbrl.org/2003/role/label")
                      {
                          ltandeq = ws.get_Range(c.Chr() + r, Type.Missing);
                      }
                    }

                    if (assets != null && ltandeq != null)
                    {
                        // Blank totals are not compared. Values are compared as Value2 text, so
                        // 5000 against 4999 adds a message naming both rows' labels and cells.
                        if (assets.Value2 != null && ltandeq.Value2 != null)
                        {
                            if (assets.Value2.ToString() != ltandeq.Value2.ToString())
                            {
                                ErrorString += "Error>> " +
                                    LngLbl.Get("Value of '") +
                                   ws.get_Range(prim.StartCol + assets.Row, Type.Missing).Value2 + LngLbl.Get("' at [") + ws.Name + ":" + assets.Column.Chr() + assets.Row + LngLbl.Get("] must be equal to ") +
                                    Environment.NewLine +
                                    "        " +
                                    LngLbl.Get("value of '") +
                                    ws.get_Range(prim.StartCol + ltandeq.Row, Type.Missing).Value2 + LngLbl.Get("' at [") + ws.Name + ":" + ltandeq.Column.Chr() + ltandeq.Row + "]" +
                                    Environment.NewLine;
                            }
                        }
                    }
                    else
                    {
                        // A column lacking either total stops the check at once with a message box
                        // and false, even when earlier columns balanced.
                        MessageBox.Show(
                            LngLbl.Get("Did not find ") +
                            (assets == null ? "Assets , " : "") +
                            (ltandeq == null ? "EquityandLiabilities" : "") +
                            LngLbl.Get(" tag in balance sheet"));
                        return false;
                    }


                }

                if (ErrorString != "") return false;

                return true;
           
        }
    }
}
