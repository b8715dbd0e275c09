/*
 * Status assignee kinds; Unused is 0, the default value.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum StatusAssigneeType
    {
        Unused = 0,
        User,
        Role,
        Custom
    }
}
