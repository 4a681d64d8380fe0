/*
 * Checks whether a chosen date can close a reporting period of a given type and, when it can,
 * works out that period's first and last day as dd-MM-yyyy strings. ValidateDate picks one private
 * rule method by the period name and writes the two ref strings only when that rule passes, so
 * callers must check its result before using them. A separate public overload takes a bare year
 * instead. It checks the year against a starting year read from the StartUp worksheet of the
 * shared workbook and against the current year, and returns the whole calendar year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Project.FormA;
using Microsoft.Office.Tools.Excel;
using ZenvaNia.Classes;
using TaxonomyLoader;



namespace iFile.Classes
{
    class Date
    {
        public static List<string> ReportingTypes = new List<string>() { "Monthly", "Yearly", "HalfYearly", "Daily", "Quarterly", "Weekly", "FortNight" };

        private StartUpMetaData StUpMD = new Project.FormA.StartUpMetaData();

        /// <summary>
        /// Returns false and leaves StartDate and EndDate untouched when the date fails its rule or
        /// the period name matches no case; names are compared exactly, case and spacing included.
        /// The quoted hyphens in each format string are copied literally as the separator.
        /// </summary>
        public bool ValidateDate(string DateReportType, DateTime date, ref string StartDate, ref string EndDate)
        {
            bool result = false;
            switch (DateReportType)
            {
                case "Monthly":
                    if (IsMonthlyDate(date))
                    {
                        result = true;
                        // A month end goes back to the first of the same month, e.g. the 30th of
                        // April gives 01-04 to 30-04 of that year.
                        StartDate = new DateTime(date.Year, date.Month, 1).ToString("dd'-'MM'-'yyyy");
                        EndDate = date.ToString("dd'-'MM'-'yyyy");
                    }
                    break;
                case "Quarterly":
                    if (IsQuarterDate(date))
                    {
                        result = true;
                        // Goes to the first of the closing month and then back two months, so a
                        // quarter ending on the 30th of June starts on the 1st of April.
                        StartDate = new DateTime(date.Year, date.Month, 1).AddMonths(-2).ToString("dd'-'MM'-'yyyy");
                        EndDate = date.ToString("dd'-'MM'-'yyyy");
                    }
                    break;
                case "Daily":
                    result = true;
                    // The daily period is that one day, e.g. 15-03-2016 gives 15-03-2016 to
                    // 15-03-2016.
                    StartDate = (new DateTime(date.Year, date.Month, date.Day)).ToString("dd'-'MM'-'yyyy");
                    EndDate = date.ToString("dd'-'MM'-'yyyy");
                    break;
                case "Weekly":
                    if (IsWeeklyDate(date))
                    {
                        result = true;
                        // Six days back from a Thursday is the previous Friday, which gives a
                        // seven-day span that includes both ends.
                        StartDate = new DateTime(date.Year, date.Month, date.Day).AddDays(-6).ToString("dd'-'MM'-'yyyy");
                        EndDate = date.ToString("dd'-'MM'-'yyyy");
                    }
                    break;
                case "Fortnightly":
                    if (IsFortnightDate(date))
                    {
                        result = true;
                        // Thirteen days back gives a fourteen-day span that includes both ends.
                        StartDate = new DateTime(date.Year, date.Month, date.Day).AddDays(-13).ToString("dd'-'MM'-'yyyy");
                        EndDate = date.ToString("dd'-'MM'-'yyyy");
                    }
                    break;
                case "Half yearly":
                    if (IsHalfYearlyDate(date))
                    {
                        result = true;
                        // Five months back from the first of the closing month, e.g. a period
                        // ending on the 30th of September starts on the 1st of April.
                        StartDate = new DateTime(date.Year, date.Month, 1).AddMonths(-5).ToString("dd'-'MM'-'yyyy");
                        EndDate = date.ToString("dd'-'MM'-'yyyy");
                    }
                    break;

                case "Annually":
                    if (IsYearlyDate(date))
                    {
                        result = true;
                        // Eleven months back crosses into the prior year when needed, e.g. a
                        // period ending on the 31st of March starts on the 1st of April of the
                        // year before.
                        StartDate = new DateTime(date.Year, date.Month, 1).AddMonths(-11).ToString("dd'-'MM'-'yyyy");
                        EndDate = date.ToString("dd'-'MM'-'yyyy");
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Accepts a year only when cell D20 of the StartUp sheet holds a value and the year lies
        /// between that value and the current year, both ends included. On success the period runs
        /// from 1 January to 31 December of that year; otherwise the ref strings keep their old
        /// values.
        /// </summary>
        public bool IsYearlyDate(int year, ref string StartDate, ref string EndDate)
        {
            bool chk = false;
            // Value2 comes back as an object, and Convert.ToInt32 below turns it into the earliest
            // allowed year; a non-numeric cell makes that conversion throw.
            object FormStDate = ((Microsoft.Office.Interop.Excel.Worksheet)CommonData._WORKBOOK.Sheets["StartUp"]).get_Range("D20", System.Reflection.Missing.Value).Value2;
            if (FormStDate != null)
            {
                if (year >= Convert.ToInt32(FormStDate) && year <= DateTime.Now.Year)
                {
                    chk = true;
                }
            }
            if (chk)
            {
                StartDate = new DateTime(year, 1, 1).ToString("dd'-'MM'-'yyyy");
                EndDate = new DateTime(year, 12, 31).ToString("dd'-'MM'-'yyyy");
            }
            return chk;
        }

        private bool IsYearlyDate(DateTime dt)
        {
            List<string> yearlyDates = new List<string>() { "31/3", "30/9", "31/12", "30/6" };
            // Day and month are written without leading zeros, e.g. the 30th of June becomes
            // "30/6", the same form the list entries use, so only the last days of March, June,
            // September and December pass.
            string date = dt.Day.ToString() + "/" + dt.Month.ToString();
            if (yearlyDates.Contains(date))
                return true;
            else
                return false;
        }
        private bool IsMonthlyDate(DateTime dt)
        {
            // True only on the last day of the month; DaysInMonth takes care of leap years for
            // February.
            if (dt.Day == DateTime.DaysInMonth(dt.Year, dt.Month))
                return true;
            else
                return false;
        }
        private bool IsQuarterDate(DateTime dt)
        {
            int i = DateTime.DaysInMonth(dt.Year, dt.Month);
            // Needs both the last day of the month and a month number divisible by three, which
            // means the last days of March, June, September and December.
            if(dt.Day == i && dt.Month % 3 == 0)
                return true;
            else
                return false;
        }
        private bool IsHalfYearlyDate(DateTime dt)
        {
            // Uses the same four quarter-end days as the yearly check.
            List<string> yearlyDates = new List<string>() { "31/3", "30/9", "31/12", "30/6" };
            string date = dt.Day.ToString() + "/" + dt.Month.ToString();
            if (yearlyDates.Contains(date))
                return true;
            else
                return false;

        }
        private bool IsWeeklyDate(DateTime dt)
        {
            // Passes only on Thursdays.
            if (dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday && dt.DayOfWeek == DayOfWeek.Thursday)
                return true;
            else
                return false;
        }
        private bool IsFortnightDate(DateTime dt)
        {
            // Passes when the date lies a whole number of fortnights before or after a fixed
            // reference day. Subtract(...).Days is negative before that day, and % still gives 0
            // for exact multiples, e.g. -28 days passes and 15 days does not.
            DateTime fixedDate = new DateTime(2014, 10, 30);//Fixed date
            int dayDif = 0;
            DateTime selectedDate = dt;
            dayDif = dt.Subtract(fixedDate).Days;
            if (dayDif % 14 == 0)
                return true;
            else
                return false;
        }

    }
}
