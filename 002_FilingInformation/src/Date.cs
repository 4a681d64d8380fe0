/*
 * Decides whether a date closes a reporting period of a given frequency and, if it does, returns
 * that period's start and end as strings in the configured date format. ValidateDate switches on
 * the frequency name and calls one private check per frequency. Monthly, quarterly, half-yearly
 * and annual periods accept the last day of any month, bi-monthly accepts the last day of an even
 * month, weekly accepts a Friday, fortnightly accepts days a multiple of 14 from a configured seed
 * date, and daily accepts any date. Each accepted case then counts back from the first of the
 * month or from the day itself to find the period start.
 */
using System;
using System.Configuration;

namespace FilingInformation
{
    public class Date
    {
        /// <summary>
        /// Read once per instance from the "dateFormat" app setting and used for both output
        /// strings; if the setting is absent the value is null and DateTime.ToString falls back to
        /// its default format.
        /// </summary>
        private string CustomFormat = ConfigurationSettings.AppSettings["dateFormat"];
        /// <summary>
        /// Returns true only for a date that passes the frequency's check, and only then writes
        /// StartDate and EndDate, so on false the caller's values are left as they were. A name
        /// with no case here, such as "Ad-hoc", returns false. EndDate is the date passed in,
        /// including any time part.
        /// </summary>
        public bool ValidateDate(string DateReportType, DateTime date, ref string StartDate, ref string EndDate)
        {
            bool isValidDate = false;
            switch (DateReportType)
            {
                case "Monthly":
                    {
                        if (IsMonthlyDate(date))
                        {
                            isValidDate = true;
                            // The period is the whole month, e.g. 2024-04-30 gives a start of
                            // 2024-04-01.
                            StartDate = (new DateTime(date.Year, date.Month, 1)).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
                case "Bi-monthly":
                    {
                        if (IsBiMonthlyDate(date))
                        {
                            isValidDate = true;
                            // IsBiMonthlyDate has already required an even month, so Month - 1 is
                            // at least 1; e.g. 2024-06-30 gives a start of 2024-05-01.
                            StartDate = (new DateTime(date.Year, date.Month - 1, 1)).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
                case "Quarterly":
                    {
                        if (IsQuarterDate(date))
                        {
                            isValidDate = true;
                            // Stepping back two months from the first of the month spans three
                            // months and crosses year ends, e.g. 2024-03-31 gives 2024-01-01 and
                            // 2024-01-31 gives 2023-11-01.
                            StartDate = (new DateTime(date.Year, date.Month, 1)).AddMonths(-2).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
                case "Daily":
                    {
                        isValidDate = true;
                        // Every date is accepted, and the period is that one day. For example
                        // 2024-05-10 gives a start of 2024-05-10.
                        StartDate = (new DateTime(date.Year, date.Month, date.Day)).ToString(CustomFormat);
                        EndDate = date.ToString(CustomFormat);
                    }
                    break;
                case "Weekly":
                    {
                        if (IsWeeklyDate(date))
                        {
                            isValidDate = true;
                            // Six days back from the Friday gives a seven-day period, e.g. Friday
                            // 2024-05-10 gives a start of Saturday 2024-05-04.
                            StartDate = (new DateTime(date.Year, date.Month, date.Day)).AddDays(-6).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
                case "Fortnightly":
                    {
                        if (IsFortnightDate(date))
                        {
                            isValidDate = true;
                            // Thirteen days back gives a fourteen-day period that includes the end
                            // date.
                            StartDate = (new DateTime(date.Year, date.Month, date.Day)).AddDays(-13).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
                case "Half-yearly":
                    {
                        if (IsHalfYearlyDate(date))
                        {
                            isValidDate = true;
                            // Five months back from the first of the month spans six months, e.g.
                            // 2024-06-30 gives 2024-01-01.
                            StartDate = (new DateTime(date.Year, date.Month, 1)).AddMonths(-5).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
                case "Annually":
                    {
                        if (IsYearlyDate(date))
                        {
                            isValidDate = true;
                            // Eleven months back spans twelve months ending in any month, e.g.
                            // 2024-12-31 gives 2024-01-01 and 2024-03-31 gives 2023-04-01.
                            StartDate = (new DateTime(date.Year, date.Month, 1)).AddMonths(-11).ToString(CustomFormat);
                            EndDate = date.ToString(CustomFormat);
                        }
                    }
                    break;
            }
            return isValidDate;
        }
        private bool IsYearlyDate(DateTime dt)
        {
            // DaysInMonth accounts for leap years, so 2024-02-29 passes and 2023-02-28 passes.
            if (DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day)
                return true;
            else
                return false;
        }
        private bool IsMonthlyDate(DateTime dt)
        {
            if (DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day)
                return true;
            else
                return false;
        }
        private bool IsBiMonthlyDate(DateTime dt)
        {
            int lastDayInMonth = DateTime.DaysInMonth(dt.Year, dt.Month);
            // Matches only the last day of February, April, June, August, October or December.
            if (dt.Day == lastDayInMonth && ((dt.Month % 2) == 0))
            {
                return true;
            }
            else
                return false;
        }
        private bool IsQuarterDate(DateTime dt)
        {
            if (DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day)
                return true;
            else
                return false;
        }
        private bool IsHalfYearlyDate(DateTime dt)
        {
            if (DateTime.DaysInMonth(dt.Year, dt.Month) == dt.Day)
                return true;
            else
                return false;
        }
        private bool IsWeeklyDate(DateTime dt)
        {
            if (dt.DayOfWeek == DayOfWeek.Friday)
            {
                return true;
            }
            else
                return false;
        }
        private bool IsFortnightDate(DateTime dt)
        {
            // The seed is read on every call; a value Convert.ToDateTime cannot parse throws
            // FormatException.
            string seedDate = ConfigurationSettings.AppSettings["SeedDate"];
            DateTime stDate = Convert.ToDateTime(seedDate);
            int days = 0;
            // Days is the whole number of days in the difference, so a time part on dt can matter.
            // Dates before the seed give negative counts, and -14 % 14 is 0, so earlier fortnights
            // also pass; e.g. seed 2024-01-05 and date 2024-01-19 give 14, which passes.
            days = dt.Subtract(stDate).Days;
            if (days % 14 == 0)
            {
                return true;
            }
            else
                return false;
        }
    }
}
