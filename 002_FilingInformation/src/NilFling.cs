/*
 * Plain holder of an element's identifier, value, date flag and period type.
 */
namespace FilingInformation
{
    public class NilFling
    {
        public string elementId { get; set; }
        public string value { get; set; }
        public bool isDate { get; set; }
        public string periodType { get; set; }
    }
}
