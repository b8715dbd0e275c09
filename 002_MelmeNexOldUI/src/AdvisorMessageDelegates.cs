/*
 * Declares the handler signatures for advisor message events: general notices, collisions, clicks
 * and closes, each with its own event-argument type.
 */
namespace MelmeNex.Old.UI
{
	/// <summary>
	/// Summary description for AdvisorMessageDelegates.
	/// </summary>
	public delegate void AdvisorMessageHandler(object sender,AdvisorEventArgs e);

	public delegate void AdvisorMessageCollisionEventHandler(object sender,AdvisorMessageCollisionEventArgs e);

	public delegate void AdvisorMessageClickedHandler(object sender, AdvisorMessageClickedEventArgs e);

	public delegate void AdvisorMessageClosedHandler(object sender, AdvisorMessageCloseEventArgs e);
}
