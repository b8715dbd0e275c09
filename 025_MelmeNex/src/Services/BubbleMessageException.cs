/*
 * Signals a bubble display failure that BubbleActionManager handles without tracing.
 */
namespace MelmeNex.Services
{
    using System;

    internal class BubbleMessageException : ApplicationException
    {
        public BubbleMessageException(string message)
            : base(message)
        {
        }
    }
}
