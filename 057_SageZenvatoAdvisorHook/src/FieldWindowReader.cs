using System;

using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.Advisor.Hook
{
    public class FieldWindowReader : IFieldWindowReader
    {
		private UsagePattern _uPattern;

		internal FieldWindowReader(UsagePattern uPattern)
		{
			_uPattern = uPattern;
		}

        /// <summary>
        /// Returns a snap of the field value during the message processing
        /// </summary>
		public Object GetControlValue()
		{
			// Reads the value through the pattern at the moment of the call, so the result
			// reflects the field's current state.
			return _uPattern.GetControlValue();
		}
    }
}
