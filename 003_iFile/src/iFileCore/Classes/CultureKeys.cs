namespace iFile.iFileCore.Classes;
/// <summary>
/// Culture keys
/// </summary>
struct CultureKeys
{
	/// <summary>
	/// English language selection
	/// </summary>
	public static string English = "en";
    /// <summary>
    /// parse	
    /// </summary>
    private static string Parse(string value)
	{
		// String equality in C# is ordinal and case-sensitive, so only the exact lowercase "en"
		// matches. "EN", "en-US" or "en " with a trailing space all fall through to null.
		if (value == "en")
		{
			// This returns the English field rather than the literal. If English is reassigned at
			// runtime, this returns the new value even though the test above still compares
			// against "en".
			return English;
		}
		// Every value that isn't "en" ends here, including null and the empty string. Null means
		// the culture was not recognised, so a caller must check for it before using the result as
		// a culture name.
		return null;
	}
}
