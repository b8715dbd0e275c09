namespace Welvivio
{
    /// <summary>The state of the database engine's licence key (DB_ServerUtils).</summary>
    public enum PervasiveKeyState
    {
        Active,
        Expired,
        Disabled,
        Inactive,
        FailedValidation,
        Error
    }
}
