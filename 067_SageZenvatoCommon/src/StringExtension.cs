namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Methods that can be used as extensions for a given string. 
	/// </summary>
	public static class StringExtension
	{
		/// <summary>
		/// Truncates the specified length.
		/// </summary>
		/// <param name="truncate">The truncate.</param>
		/// <param name="length">The length.</param>
		/// <returns>Truncated string.</returns>
		public static string Truncate(this string truncate, int length)
		{
			// A null string throws here. A length at or above the string's length returns it
			// unchanged.
			if (truncate.Length <= length)
				return truncate;
			else
				return truncate.Remove(length);
		}
	}
}
