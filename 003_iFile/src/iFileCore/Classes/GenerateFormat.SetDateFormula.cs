/*
 * Replaces a cell's "Current Year" or "Previous Year" label with a formula built from the
 * configured start or end date, then locks the cell.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;


namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {
        private void SetDateFormula(Microsoft.Office.Interop.Excel.Range range, bool forStartDate)
            {
                if (forStartDate)
                {
                    // The match is exact and case-sensitive, so any other text, including an empty
                    // cell, keeps its value.
                    if (Convert.ToString(range.Value2) == "Current Year")
                    {
                        // The leading "=" makes Excel read the configured date text as a formula.
                        range.Value2 = "=" + CommonData._APPCONFIG.CurrentStartDate;
                    }
                    else if (Convert.ToString(range.Value2) == "Previous Year")
                    {
                        range.Value2 = "=" + CommonData._APPCONFIG.PreviousStartDate;
                    }
                }
                else
                {
                    if (Convert.ToString(range.Value2) == "Current Year")
                    {
                        range.Value2 = "=" + CommonData._APPCONFIG.CurrentEndDate;
                    }
                    else if (Convert.ToString(range.Value2) == "Previous Year")
                    {
                        range.Value2 = "=" + CommonData._APPCONFIG.PreviousEndDate;
                    }
                }
                // The lock is applied whether or not the value was replaced.
                range.Locked = true;
            }

    }
}
