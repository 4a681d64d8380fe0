namespace iFile.iFileCore.Classes
{
	public partial class PrimaryElement
	{
		/// <summary>
		/// The domain members of the element's cell: its row's left domain string and its column's
		/// top domain string, joined by DomainElement.S_DimCom; set by GetPrimaryElementForCell.
		/// </summary>
		public string DomElHref { get; set; }
	}
}
