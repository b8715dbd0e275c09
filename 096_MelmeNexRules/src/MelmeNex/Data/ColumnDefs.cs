namespace MelmeNex.Data
{
    /// <summary>
    /// Column order of the usage records query (Resource.Sqlite_LoadUsageRecords).
    /// </summary>
    internal enum UsageColumnDef
    {
        RuleGuid = 0,
        ExpressionGuid = 1,
        Value = 2,
        Count = 3,
        Timestamp = 4
    }

    /// <summary>
    /// Column order of the frequency record query (Resource.Sqlite_LoadFrequencyRecord).
    /// </summary>
    internal enum FrequencyColumnDef
    {
        RuleGuid = 0,
        ExpressionGuid = 1,
        Timestamp = 2
    }
}
