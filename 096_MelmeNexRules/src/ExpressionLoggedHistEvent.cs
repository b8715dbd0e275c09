using System;

namespace MelmeNex.Rules
{
	/// <summary>
	/// Used to help log Historical Events within the 
	/// Queue containing The Event History for an <see cref="Expression">Expression</see> object.
	/// </summary>
	public struct ExpressionLoggedHistEvent
	{
		/// <summary>
		/// The <see cref="Expression"/> that contains this EventHistory Event.
		/// </summary>
		public Expression Exp;

		/// <summary>
		/// The nesting level of the <see cref="Expression">Expression</see> object containing this Event History Event.
		/// </summary>
		public int Level;

		/// <summary>
		/// The time at which this particular Event occured.
		/// </summary>
		public DateTime EventHistoryEvent;

		/// <summary>
		/// Constructor for the Evenet History event.  Initalizes all 3 fields.
		/// </summary>
		/// <param name="exp">Containing Expression Object</param>
		/// <param name="level">Nesting Level</param>
		/// <param name="theEvent">Time of the event.</param>
		public ExpressionLoggedHistEvent(Expression exp, int level, DateTime theEvent)
		{
			// The nesting level is stored as given and never checked, so callers must pass the
			// depth of the containing expression.
			this.Exp = exp;
			this.Level = level;
			// The timestamp is taken as given and may be local or UTC, so entries stay comparable
			// only when callers use one convention.
			this.EventHistoryEvent = theEvent;
		}
	}
}
