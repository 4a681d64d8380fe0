/*
 * Static strings naming sector, currency and country data types, with the XBRL type identifiers
 * for each and one for percent items. They are plain static fields, not const or readonly, so any
 * code can reassign them.
 */
namespace iFile.Classes
{
    public class CustomDatatype
    {
        public static string Sector = "Sector";
        public static string Currency = "Currency";
        public static string Country = "Country";
        public static string sectordatatype = "http://www.regulator.example/xbrl/reg-type:OT000002";
        public static string currencyDatatype = "http://www.regulator.example/xbrl/reg-type:OT000004";
        public static string countrydatatype = "http://www.regulator.example/xbrl/reg-type:OT000003";
        public static string percentageType = "http://www.xbrl.org/dtr/type/numeric:percentItemType";
    }
}
