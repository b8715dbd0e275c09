using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	/// <summary>
	/// A delegate for converting from a wide to narrow type.
	/// </summary>
	/// <remarks>
	/// In this case the convert method is being used to validate an empty control
	/// (empty textbox) that is being data bound to a property of type Time. When
	/// pressing OK we would like to set the property to the default value which
	/// is supplied by the convert method.
	/// </remarks>
	public delegate object ConvertForControlHandler(object value, Type desiredType);
}
