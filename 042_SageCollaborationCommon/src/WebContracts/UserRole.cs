/*
 * Numbers the user roles from 1 to 5. With no 0 member, a default UserRole matches no named value.
 */
namespace Sage.Collaboration.Common.WebContracts
{
    public enum UserRole
    {
        User = 1,
        Accountant = 2,
        Owner = 3,
        OwnerUser = 4,
        OwnerAccountant = 5
    }
}
