/*
 * Holds a numeric value keyed by row, column and domain member, plus a flag saying whether it is
 * reported.
 */
namespace iFile.iFileCore.Classes
{
    internal class AutoCalculateDomain
    {
        public int RowNo { get; set; }
        public string ColName { get; set; }
        public string DomainMember { get; set; }
        public double Value { get; set; }
        public bool IsReported { get; set; }
    }
}
