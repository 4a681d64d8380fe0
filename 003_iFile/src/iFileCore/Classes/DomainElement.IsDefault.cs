namespace iFile.iFileCore.Classes
{
	public partial class DomainElement
	{
		/// <summary>
		/// True when the definition linkbase has a dimension-default arc from DimHref to DomHref;
		/// set where LayoutData builds a cell's domain elements.
		/// </summary>
		public bool IsDefault { get; set; }
	}
}
