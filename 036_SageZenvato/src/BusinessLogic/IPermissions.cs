using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// What someone (a user through their roles) may do with each part of the program.
    /// </summary>
    public interface IPermissions
    {
        AccessLevel GetAccessLevel(PermissionType permissionType);

        bool CanRead(PermissionType permissionType);

        bool CanAdd(PermissionType permissionType);

        bool CanEdit(PermissionType permissionType);

        bool HasFullRights(PermissionType permissionType);

        bool HasNoRights(PermissionType permissionType);
    }

    /// <summary>A record with a record number the engine gives it.</summary>
    public interface IRecordNumberSupport
    {
        int RecordNumber { get; }
    }

    /// <summary>A record whose ID the user types: its length limit and its check.</summary>
    public interface IIDCreatable
    {
        int MaxIDLength { get; }

        bool ValidateID(Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList problemList);
    }
}
