/*
 * Gives the two status texts "Open" and "Closed", each taken from nameof.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class OpenClosedStatus
{
    public const string Open = nameof(Open);
    public const string Closed = nameof(Closed);
}
