/*
 * Plain data holder that pairs a primary element id with a dimension id and a domain id.
 */
namespace iFile.iFileCore.Classes
{
    public class DomainCalculationElementExclude
    {
        #region PROPERTIES
        public string PrimaryElementId { get; set; }
        public string DimensionId { get; set; }
        public string DomainId { get; set; }
        #endregion PROPERTIES

    }
}
