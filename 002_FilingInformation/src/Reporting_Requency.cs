/*
 * Names the reporting frequencies. Each name except Ad-hoc matches a case in Date.ValidateDate,
 * which returns false for Ad-hoc.
 */
namespace FilingInformation
{
    public class Reporting_Requency
    {
        public const string Daily = "Daily";
        public const string Weekly = "Weekly";
        public const string Fortnightly = "Fortnightly";
        public const string Monthly = "Monthly";
        public const string Bi_Monthly = "Bi-monthly";
        public const string Quarterly = "Quarterly";
        public const string Half_yearly = "Half-yearly";
        public const string Annually = "Annually";
        public const string Ad_hoc = "Ad-hoc";
    }
}
