using System;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Privolia.UI.Controls
{
	/// <summary>
	/// Binds a <see cref="DatePickerText"/>'s Date (a SimplyBaseDate) to a SimplyBaseDate property
	/// of a business object: pushed whenever the picker reports a changed date.
	/// </summary>
	public class DatePickerBinding : ControlBinding
	{
		public DatePickerBinding(DatePickerText picker, Type boundObjectType, string boundObjectProperty)
			: base(picker, "Date", boundObjectType, boundObjectProperty, ValidateAndPushEvent.None)
		{
			picker.DatePickerDateChanged += ControlActionHandler;
		}
	}
}
