/*
 * Signature for callbacks handed a sender and CommandExceptionEventArgs.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI
{
	public delegate void CommandExceptionHandler(object sender, CommandExceptionEventArgs e);
}
