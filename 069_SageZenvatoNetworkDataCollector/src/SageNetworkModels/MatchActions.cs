/*
 * Names three match actions; nameof makes each value equal to its member name, such as "Skip".
 */
#nullable enable


namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class MatchActions
{
    public const string Skip = nameof(Skip);
    public const string Update = nameof(Update);
    public const string Delete = nameof(Delete);
}
