namespace iFile.iFileCore.Classes
{
	public partial class DomainElement
	{
		/// <summary>
		/// True when DimHref is a dimension with a default (total) member, so DomHref is a member
		/// that Auto Calculate Total rolls up; set where LayoutData builds a cell's domain elements.
		/// </summary>
		public bool IsDefault { get; set; }
	}
}
