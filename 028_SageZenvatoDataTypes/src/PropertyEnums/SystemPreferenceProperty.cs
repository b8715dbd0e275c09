using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
	/// <summary>
	/// Enumeration of system preference properties.
	/// </summary>
	[Serializable]
	public enum SystemPreferenceProperty
	{
		/// <summary>
		/// Number, DateTime and Text name three separate value fields of one preference.
		/// </summary>
		Name,
		Category,
		Number,
		DateTime,
		Text
	}
}
