using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	/// <summary>
	/// A delegate for converting from a narrow to wide type.
	/// </summary>
	public delegate object ConvertForBoundObjectHandler(
		object value, Type desiredType);
}
