/*
 * Holds six static predicates over Placeholder values, shared across the partial class; each
 * starts null, so invoking one before assignment throws.
 */
using System;

namespace iFile.iFileCustom.Utility
{
	public partial class ActionToolMenu
	{
		/// <summary>
		/// Being static, assigning a predicate from anywhere replaces it for every user of the
		/// class.
		/// </summary>
		private static System.Predicate<iFile.iFileCore.Classes.Placeholder> placeholderFilter1;
		private static System.Predicate<iFile.iFileCore.Classes.Placeholder> placeholderFilter2;
		private static System.Predicate<iFile.iFileCore.Classes.Placeholder> placeholderFilter3;
		private static System.Predicate<iFile.iFileCore.Classes.Placeholder> placeholderFilter4;
		private static System.Predicate<iFile.iFileCore.Classes.Placeholder> placeholderFilter5;
		private static System.Predicate<iFile.iFileCore.Classes.Placeholder> placeholderFilter6;
	}
}
