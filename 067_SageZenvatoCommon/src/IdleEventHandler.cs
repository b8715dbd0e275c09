namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Handler for the idle event raised when the application has gone idle.
	/// </summary>
	public delegate void IdleEventHandler(object sender, IdleEventArgs e);
}
