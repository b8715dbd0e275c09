namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	/// <summary>
	/// The kind of change reported for a key/value pair list.
	/// </summary>
	public enum KeyValuePairListChangedType
	{
		Cleared,  // The list has been cleared.
		Inserted, // A new list item has been inserted.
		Removed,  // An existing item has been removed.
		Set       // An existing item has been replaced.
	}
}
