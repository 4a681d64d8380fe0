namespace iFile.iFileCore.Classes
{
	public partial class DomainElement
	{
		/// <summary>
		/// The label role the member is shown with in the presentation (e.g. terse label).
		/// </summary>
		public string PreferredLabel { get; set; }
	}
}
