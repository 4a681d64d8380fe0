/*
 * Holds one hypercube, axis and member string together with a checked flag. Every property reads
 * or writes its own backing field directly, with no validation or change notification.
 */
using iFile.iFileCore;
namespace iFile.iFileCore.Classes
{
	public class ExemptHyp
	{
		private string hypercube;


		public string Hypercube
		{
			get
			{
				string result = this.hypercube;
				return result;
			}
			set
			{
				this.hypercube = value;
			}
		}


		private string axis;


		public string Axis
		{
			get
			{
				string result = this.axis;
				return result;
			}
			set
			{
				this.axis = value;
			}
		}


		private string member;


		public string Member
		{
			get
			{
				string result = this.member;
				return result;
			}
			set
			{
				this.member = value;
			}
		}


		private bool isChecked;


		public bool IsChecked
		{
			get
			{
				bool result = this.isChecked;
				return result;
			}
			set
			{
				this.isChecked = value;
			}
		}
	}
}
