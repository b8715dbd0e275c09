/*
 * Enumerates control events for validate-and-push, plus binding actions that can be combined.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	public enum ValidateAndPushEvent
	{
		None,
		Validating,
		Leave,
		LostFocus,
		TextChanged,
		SelectionChanged,
		Click,
		CheckedChanged
	}

	[Flags]
	public enum BindingAgentControlActions
	{
		None = 0,
		Validate = 1,
		/// <summary>
		/// Validate | PushData combines to 3.
		/// </summary>
		PushData = 2
	}
}
