namespace Sage.Collaboration.Common.WebContracts
{
    /// <summary>
    /// Has the same five names as UserRole, but each value is that role's number plus 502, for
    /// example Owner 505 against 3.
    /// </summary>
    public enum UserType
    {
        User = 503,
        Accountant = 504,
        Owner = 505,
        OwnerUser = 506,
        OwnerAccountant = 507
    }
}
