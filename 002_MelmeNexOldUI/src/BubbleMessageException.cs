/*
 * Signals that a bubble could not be shown because its parent window handle is invalid.
 */
using System;

namespace MelmeNex.Old.UI
{
	internal class BubbleMessageException : ApplicationException
	{
		public BubbleMessageException(string message)
			: base(message)
		{
		}
	}
}
