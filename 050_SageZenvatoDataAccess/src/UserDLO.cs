/*
 * Maps user records between the Permission table, a native in-process user object and UserDHO
 * instances, through one shared UserDLO reached via Instance. Reads go through
 * SelectFieldsForGroup and FillDHOFromReader, which must list and consume the same 32 group-0
 * columns in the same order; the permission array and deprecated password are stored encrypted.
 * SaveCommandForDHO builds positional INSERT or UPDATE statements, and the update is guarded by
 * the row GUID and LastUpdateCounter, so a stale copy matches no row. SaveInternal then rewrites
 * the user's UserRoles rows, and DeleteKeys removes those rows before the base class deletes the
 * Permission rows. Small helper queries report security state, cloud-owner data and scheduled
 * logouts.
 */
using KeyInfoWrapper = Sage.Zenvato.DataTypes.KeyInfoWrapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;

using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data Access Layer for user objects.
    /// </summary>
    /// <remarks>Singleton to harmonize with other DLOs and to recycle DHOs and DLOs.</remarks>
    public class UserDLO : ZenvatoDLO
    {
        #region =============================================================Constants==========================================================================

        //Peach_PermissionUserID_SIZE=16: SQL User IDs are limited to 16 characters
        private const uint LENGTH_USER_ID = 16;

        //Peach_PermissionUserName_SIZE=16 but + 1 for sql null termination character
        private const byte USER_NAME_SIZE = 17;

        //Peach_PermissionPassword_SIZE=16 but + 1 for sql null termination character
        private const byte USER_DEPRECATED_PASSWORD_SIZE = 17;

        /// <summary>
        /// Width of the inline hash and salt buffers in the native user layout. SQL parameters for
        /// these columns use one less (88), leaving out the null terminator.
        /// </summary>
        private const byte USER_HASH_PASSWORD_SIZE = 89;

        /// <summary>
        /// Fixed element count of the inline permission array in the native layout. It must match
        /// the native object exactly, or every field after PermissionIDs is read from the wrong
        /// offset.
        /// </summary>
        private const byte USER_PERMISSIONS_COUNT = 180;

        /// <summary>
        /// Count of distinct PermissionType values. It is computed once in the static constructor
        /// and exposed through NumberOfPermissions.
        /// </summary>
        private static readonly int s_NumberOfPermissions;
        #endregion

        #region ===========================================================Native Code==========================================================================

        /// <summary>
        /// Returns a pointer to the native global user object whose memory layout NativeZenvatoUser
        /// mirrors. The entry point is bound by its exact exported name, and ExactSpelling stops
        /// the runtime from trying suffixed variants.
        /// </summary>
        [DllImport("basics.dll", CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi, ExactSpelling = true,
          EntryPoint = "?GetGlobalPasswordPtr@@YGPAVCPassword@@XZ")]
        private static extern IntPtr GetNativeGlobalPassword();

        /// <summary>
        /// Managed mirror of the native user object, filled by Marshal.PtrToStructure. Pack = 1 and
        /// sequential layout mean fields are read back to back with no padding, so field order,
        /// types and SizeConst values must all track the native object byte for byte.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
        private class NativeZenvatoUser
        {
            /// <summary>
            /// Occupies the pointer-sized slot at the start of the native object so that the fields
            /// after it line up. Its value is never used.
            /// </summary>
            private readonly IntPtr m_vtableptr = IntPtr.Zero;

            /// <summary>
            /// A fixed inline ANSI buffer of USER_NAME_SIZE bytes; the marshalled string ends at
            /// the first null inside it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = USER_NAME_SIZE)]
            public readonly string UserName = string.Empty;

            /// <summary>
            /// One byte in the native object. CreateUserDHOFromNative treats any non-zero value as
            /// inactive.
            /// </summary>
            public readonly byte InactiveFlag = 0;

            /// <summary>
            /// Inline buffer with the same width as the user name. Its text is copied unchanged
            /// into UserDHO.DeprecatedPassword.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = USER_DEPRECATED_PASSWORD_SIZE)]
            public readonly string DeprecatedPassword = string.Empty;

            /// <summary>
            /// Marshalled as exactly USER_PERMISSIONS_COUNT shorts. CreateUserDHOFromNative reads
            /// only the first AccessLevels.Length entries, so that length must not exceed this
            /// count.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = USER_PERMISSIONS_COUNT)]
            public readonly short[] PermissionIDs = new short[UserDLO.NumberOfPermissions];

            /// <summary>
            /// Hash text held inline in a fixed buffer of USER_HASH_PASSWORD_SIZE bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = USER_HASH_PASSWORD_SIZE)]
            public readonly string HashedPassword = string.Empty;

            /// <summary>
            /// Salt text, laid out with the same fixed width as the hash just before it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = USER_HASH_PASSWORD_SIZE)]
            public readonly string Salt = string.Empty;

            /// <summary>
            /// Sixteen bytes inline, read as a System.Guid.
            /// </summary>
            public readonly Guid Guid = Guid.Empty;
            /// <summary>
            /// The native copy of the row revision, which becomes MyRevision.RevisionNumber on the
            /// DHO.
            /// </summary>
            public readonly uint LastUpdateCounter = 0;
        }
        #endregion

        #region ==========================================================Construction===========================================================================

        /// <summary>
        /// Callers obtain the shared object through Instance rather than constructing it; being
        /// protected still allows subclasses.
        /// </summary>
        protected UserDLO()
        {
        }

        /// <summary>
        /// Implement DLO SingleTableName
        /// </summary>
        public override string TableName
        {
            // Supplies the table name that statements such as INSERT INTO {0} are formatted with.
            get
            {
                // Several queries further down (GetCompanyUserPassword, IsUserSecurityEnabled,
                // GetLogoutInfo, GettingLoggedOut) write "Permission" literally instead of using
                // this value, so a rename has to touch them as well.
                return "Permission";
            }
        }

        /// <summary>
        /// Implement DLO RevisionColumnNames
        /// </summary>
        public override string RevisionColumnNames
        {
            // Names the column that the framework uses as the row revision for optimistic locking.
            get
            {
                // Resolves through the enum mapping to "LastUpdateCounter".
                return ColumnNameFromEnum(UserProperty.Revision);
            }
        }

        /// <summary>
        /// Implement DLO CreateDHO
        /// </summary>
        /// <returns></returns>
        public override EntityDHO CreateDHO()
        {
            // Gives the framework an empty UserDHO to fill when rows of this table are loaded.
            return new UserDHO();
        }

        /// <summary>
        /// Returns column name that is equivalent to given property.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any UserProperty without a case, so callers get null rather than an
            // exception for unmapped properties.
            string ret = null;

            // Several properties are stored under generic column names (DeprecatedPassword in
            // Data1, HashPassword in Data10, Salt in Data20), and some names differ slightly
            // (FailedLoginCount maps to FailedLoginsCount). Queries must use the mapped name.
            switch ((UserProperty)value)
            {
                case UserProperty.Guid:
                    ret = "GUID";
                    break;
                case UserProperty.Inactive:
                    ret = "Inactive";
                    break;
                case UserProperty.DeprecatedPassword:
                    ret = "Data1";
                    break;
                case UserProperty.Revision:
                    ret = "LastUpdateCounter";
                    break;
                case UserProperty.UserID:
                    ret = "UserID";
                    break;
                case UserProperty.PasswordExpirationDate:
                    ret = "ExpirationDate";
                    break;
                case UserProperty.AdminReset:
                    ret = "AdminReset";
                    break;
                case UserProperty.LogoutDateTimeUTC:
                    ret = "LogoutDateTime";
                    break;
                case UserProperty.LogoutMessage:
                    ret = "LogoutMessage";
                    break;
                case UserProperty.LogoutNagInterval:
                    ret = "LogoutNagInterval";
                    break;
                case UserProperty.FailedLoginCount:
                    ret = "FailedLoginsCount";
                    break;
                case UserProperty.LoginLockout:
                    ret = "LoginLockout";
                    break;
                case UserProperty.LoginLockoutTime:
                    ret = "LoginLockoutTime";
                    break;
                case UserProperty.EarliestLoginTime:
                    ret = "EarliestLoginTime";
                    break;
                case UserProperty.IsNonInteractiveUser:
                    ret = "IsNonInteractive";
                    break;
                case UserProperty.HashPassword:
                    ret = "Data10";
                    break;
                case UserProperty.Salt:
                    ret = "Data20";
                    break;
                case UserProperty.Email:
                    ret = "Email";
                    break;
                case UserProperty.IsCloudOwner:
                    ret = "IsCloudOwner";
                    break;
                case UserProperty.CloudUserId:
                    ret = "CloudUserId";
                    break;
                case UserProperty.HRBIAccepted:
                    ret = "BIAccepted";
                    break;
                case UserProperty.HRBIToken:
                    ret = "BIToken";
                    break;
                case UserProperty.IsCloudUser:
                    ret = "IsCloudUser";
                    break;                
            }

            return ret;
        }

        /// <summary>
        /// Mirrors ColumnNameFromEnum, keyed by the property name as a string. The match is
        /// case-sensitive, unknown names return null, and the two tables must be kept in step.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string ret = null;

            switch (propertyName)
            {
                case "Guid":
                    ret = "GUID";
                    break;
                case "Inactive":
                    ret = "Inactive";
                    break;
                case "DeprecatedPassword":
                    ret = "Data1";
                    break;
                case "Revision":
                    ret = "LastUpdateCounter";
                    break;
                case "UserID":
                    ret = "UserID";
                    break;
                case "PasswordExpirationDate":
                    ret = "ExpirationDate";
                    break;
                case "AdminReset":
                    ret = "AdminReset";
                    break;
                case "LogoutDateTimeUTC":
                    ret = "LogoutDateTime";
                    break;
                case "LogoutMessage":
                    ret = "LogoutMessage";
                    break;
                case "LogoutNagInterval":
                    ret = "LogoutNagInterval";
                    break;
                case "FailedLoginCount":
                    ret = "FailedLoginsCount";
                    break;
                case "LoginLockout":
                    ret = "LoginLockout";
                    break;
                case "LoginLockoutTime":
                    ret = "LoginLockoutTime";
                    break;
                case "EarliestLoginTime":
                    ret = "EarliestLoginTime";
                    break;
                case "IsNonInteractiveUser":
                    ret = "IsNonInteractive";
                    break;
                case "HashPassword":
                    ret = "Data10";
                    break;
                case "Salt":
                    ret = "Data20";
                    break;
                case "Email":
                    ret = "Email";
                    break;
                case "IsCloudOwner":
                    ret = "IsCloudOwner";
                    break;
                case "CloudUserId":
                    ret = "CloudUserId";
                    break;
                case "HRBIAccepted":
                    ret = "BIAccepted";
                    break;
                case "HRBIToken":
                    ret = "BIToken";
                    break;
                case "IsCloudUser":
                    ret = "IsCloudUser";
                    break;                
            }

            return ret;
        }

        /// <summary>
        /// Implement DLO AppendValueParameter
        /// </summary>
        /// <remarks>Specialize parameter for crypto types and custom dates</remarks>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // Throws InvalidCastException when dho is not a UserDHO.
            UserDHO userDHO = (UserDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();

            // Each property sets its own value, DbType and, for variable-width data, a size. Any
            // property not listed falls to the default case and throws InvalidCastException.
            switch ((UserProperty)sortOrder.Property)
            {
                case UserProperty.Guid:
                    // Guid.ToByteArray always yields 16 bytes, which matches the size given here.
                    parameter.Value = userDHO.Guid.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = (int)LENGTH_USER_ID;
                    break;
                case UserProperty.Inactive:
                    parameter.Value = userDHO.Inactive;
                    parameter.DbType = DbType.Byte;
                    break;
                case UserProperty.DeprecatedPassword:
                    parameter.Value = userDHO.DeprecatedPassword;
                    parameter.DbType = DbType.Byte;
                    parameter.Size = USER_DEPRECATED_PASSWORD_SIZE;
                    break;
                case UserProperty.Revision:
                    parameter.Value = userDHO.Revision;
                    parameter.DbType = DbType.UInt32;
                    break;
                case UserProperty.UserID:
                    parameter.Value = userDHO.UserID;
                    parameter.DbType = DbType.String;
                    parameter.Size = (int)LENGTH_USER_ID;
                    break;
                case UserProperty.PasswordExpirationDate:
                    parameter.Value = userDHO.PasswordExpirationDate;
                    parameter.DbType = DbType.Date;
                    break;
                case UserProperty.AdminReset:
                    parameter.Value = userDHO.AdminReset;
                    parameter.DbType = DbType.Byte;
                    break;
                case UserProperty.LogoutDateTimeUTC:
                    parameter.Value = userDHO.LogoutDateTimeUTC;
                    parameter.DbType = DbType.DateTime;
                    break;
                case UserProperty.LogoutMessage:
                    parameter.Value = userDHO.LogoutMessage;
                    parameter.DbType = DbType.String;
                    // Limits the logout message parameter to 260 * 2 = 520.
                    parameter.Size = 260 * 2;
                    break;
                case UserProperty.LogoutNagInterval:
                    parameter.Value = userDHO.LogoutNagInterval;
                    parameter.DbType = DbType.Int32;
                    break;
                case UserProperty.FailedLoginCount:
                    parameter.Value = userDHO.FailedLoginCount;
                    parameter.DbType = DbType.Int32;
                    break;
                case UserProperty.LoginLockout:
                    parameter.Value = userDHO.LoginLockout;
                    parameter.DbType = DbType.Byte;
                    break;
                case UserProperty.LoginLockoutTime:
                    parameter.Value = userDHO.LoginLockoutTime;
                    parameter.DbType = DbType.DateTime;
                    break;
                case UserProperty.EarliestLoginTime:
                    parameter.Value = userDHO.EarliestLoginTime;
                    parameter.DbType = DbType.DateTime;
                    break;
                case UserProperty.IsNonInteractiveUser:
                    parameter.Value = userDHO.IsNonInteractiveUser;
                    parameter.DbType = DbType.Byte;
                    break;
                case UserProperty.HashPassword:
                    parameter.Value = userDHO.HashPassword;
                    parameter.DbType = DbType.String;
                    // The 89-byte native buffer minus its terminator gives 88 as the parameter
                    // size.
                    parameter.Size = USER_HASH_PASSWORD_SIZE - 1;
                    break;
                case UserProperty.Salt:
                    parameter.Value = userDHO.Salt;
                    parameter.DbType = DbType.String;
                    parameter.Size = USER_HASH_PASSWORD_SIZE - 1;
                    break;

                case UserProperty.Email:
                    parameter.Value = userDHO.Email;
                    parameter.DbType = DbType.String;
                    // Limits the email parameter to 16 * 4 = 64.
                    parameter.Size = 16 * 4;
                    break;

                case UserProperty.IsCloudOwner:
                    parameter.Value = userDHO.IsCloudOwner;
                    parameter.DbType = DbType.Byte;
                    break;

                case UserProperty.CloudUserId:
                    parameter.Value = userDHO.CloudUserId.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = (int)LENGTH_USER_ID;
                    break;

                case UserProperty.HRBIAccepted:
                    parameter.Value = userDHO.HRBIAccepted;
                    parameter.DbType = DbType.Byte;
                    break;

                case UserProperty.HRBIToken:
                    parameter.Value = userDHO.HRBIToken.ToByteArray();
                    parameter.DbType = DbType.Binary;
                    parameter.Size = (int)LENGTH_USER_ID;
                    break;

                case UserProperty.IsCloudUser:
                    parameter.Value = userDHO.IsCloudUser;
                    parameter.DbType = DbType.Byte;
                    break;

                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set and the parameter added to the command only after the switch, so an
            // unknown property leaves the command untouched.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Implement DLO ValidateKeyLengths
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            // Only the UserID column has a length rule; key values for any other column leave
            // valid at true.
            bool valid = true;

            string[] columnNames = LookupKeyColumnNames(key);

            for (int i = 0; i < columnNames.Length; ++i)
            {
                string columnName = columnNames[i];

                if (columnName == ColumnNameFromEnum(UserProperty.UserID))
                {
                    // The key value at the same index as the column is taken as a string. With
                    // LENGTH_USER_ID = 16, "ABCDEFGHIJKLMNOP" passes and a 17-character ID fails.
                    valid = (key.KeyValue(i) as string).Length <= LENGTH_USER_ID;
                }

                // Stops at the first failing column, so the result is false as soon as one column
                // is too long.
                if (!valid)
                    break;
            }

            return valid;
        }

        /// <summary>
        /// Override to retrieve SelectFields required for supporting groups
        /// </summary>
        /// <param name="groupNumber"></param>
        protected override string SelectFieldsForGroup(
            int groupNumber)
        {
            // Base-class columns come first. The comma is added only when there are some, so the
            // group-0 list never starts with ", ".
            string fields = base.SelectFieldsForGroup(groupNumber);

            if (!string.IsNullOrEmpty(fields))
                fields += ", ";

            // Only group 0 is supported, and the order of its list is a contract:
            // FillDHOFromReader reads the same columns by position, starting with Data2, the
            // encrypted permission array. Adding, removing or moving a column here means the same
            // change there.
            switch (groupNumber)
            {
                case 0:     // Basic group
                    fields += "\"Data2\", " +
                      "\"GUID\", " +
                      "\"Inactive\", " +
                      "\"Data1\", " +
                      "\"LastUpdateCounter\", " +
                      "\"UserID\", " +
                      "\"ExpirationDate\", " +
                      "\"AdminReset\", " +
                      "\"LogoutDateTime\", " +
                      "\"LogoutMessage\", " +
                      "\"LogoutNagInterval\", " +
                      "\"FailedLoginsCount\", " +
                      "\"LoginLockout\", " +
                      "\"LoginLockoutTime\", " +
                      "\"EarliestLoginTime\", " +
                      "\"IsNonInteractive\", " +
                      "\"HistData101\", " +
                      "\"HistData102\", " +
                      "\"HistData103\", " +
                      "\"HistData104\", " +
                      "\"Data10\", " +                      
                      "\"HistData201\", " +
                      "\"HistData202\", " +
                      "\"HistData203\", " +
                      "\"HistData204\", " +
                      "\"Data20\", " +
                      "\"Email\", " +
                      "\"IsCloudOwner\", " +
                      "\"CloudUserId\", " +
                      "\"BIAccepted\", " +
                      "\"BIToken\", " +
                      "\"IsCloudUser\"";
                    break;

                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), this.GetType().Name));
            }

            return fields;
        }

        /// <summary>
        /// Override to add additional Where clause parameters required for optimistic locking
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <param name="baseDHO"></param>
        /// <param name="command"></param>
        /// <param name="isReusingCmd"></param>
        protected override void AddUpdateWhereParametersForDHO(
            int groupNumber,
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // Base WHERE parameters are added first, matching GetWhereClause, which places the
            // base clause ahead of the GUID and revision test.
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            UserDHO userDHO = (UserDHO)baseDHO;

            IDbDataParameter parameter = null;

            // Binds the row GUID for the first placeholder of the clause GetWhereClause adds.
            parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", userDHO.Guid);

            // Group 0 is matched against the revision as loaded; any higher group expects it one
            // greater. For example, revision 7 binds 7 for group 0 and 8 for group 1.
            uint revisionForUpdate = userDHO.MyRevision.RevisionNumber;

            if (0 < groupNumber)
                ++revisionForUpdate;

            // Binds the second placeholder, the expected LastUpdateCounter. An update from a stale
            // copy then matches no row.
            AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionForUpdate);
        }

        /// <summary>
        /// Override to retrieve update columns required for custom groups
        /// </summary>
        /// <param name="groupNumber"></param>
        protected override string GetUpdateColumnsForGroup(
            int groupNumber)
        {
            // As in SelectFieldsForGroup, base columns come first and are followed by a separator
            // only when non-empty.
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (!string.IsNullOrEmpty(columns))
                columns += ", ";

            switch (groupNumber)
            {
                case 0:     // Basic group
                    // The "?+1" on LastUpdateCounter writes the bound revision plus one, so a row
                    // at revision 5 is stored as 6.
                    columns += "\"UserID\" = ?, " +
                      "\"Inactive\" = ?, " +
                      "\"Data1\" = ?, " +
                      "\"Data2\" = ?, " +
                      "\"Data10\" = ?, " +
                      "\"Data20\" = ?, " +
                      "\"GUID\" = ?, " +
                      "\"ExpirationDate\" = ?, " +
                      "\"AdminReset\" = ?, " +
                      "\"LogoutDateTime\" = ?, " +
                      "\"LogoutMessage\" = ?, " +
                      "\"LogoutNagInterval\" = ?, " +
                      "\"FailedLoginsCount\" = ?, " +
                      "\"LoginLockout\" = ?, " +
                      "\"LoginLockoutTime\" = ?, " +                      
                      "\"HistData101\" = ?, " +
                      "\"HistData102\" = ?, " +
                      "\"HistData103\" = ?, " +
                      "\"HistData104\" = ?, " +
                      "\"HistData201\" = ?, " +
                      "\"HistData202\" = ?, " +
                      "\"HistData203\" = ?, " +
                      "\"HistData204\" = ?, " +                      
                      "\"EarliestLoginTime\" = ?, " +
                      "\"IsNonInteractive\" = ?, " +
                      "\"LastUpdateCounter\" = ?+1, " +
                      "\"Email\" = ?, " +
                      "\"IsCloudOwner\" = ?, " +
                      "\"CloudUserId\" = ?, " +
                      "\"BIAccepted\" = ?, " +
                      "\"BIToken\" = ?, " +
                      "\"IsCloudUser\" = ?";
                    break;

                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), this.GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Override to add additional Where clauses required for this implementation
        /// </summary>
        protected override string GetWhereClause()
        {
            // The base clause is kept and wrapped in parentheses, so its own ORs cannot change
            // what the added condition means. For example, a base clause of A = ? becomes (A = ?)
            // AND ("GUID" = ? AND "LastUpdateCounter" = ?).
            string whereClause = base.GetWhereClause();
            string newClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

            // A null or empty base clause yields the GUID and revision test alone.
            if ((null == whereClause) || (0 == whereClause.Length))
                whereClause = newClause;
            else
                whereClause = String.Format("({0}) AND ({1})", whereClause, newClause);

            return whereClause;
        }

        #region Instance

        /// <summary>
        /// Lazily creates the one shared instance with double-checked locking. The outer null test
        /// skips the lock once it exists, the inner test stops two threads that both saw null from
        /// creating two objects, and volatile makes the finished object visible to the unlocked
        /// read.
        /// </summary>
        public static UserDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new UserDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }

        private static volatile UserDLO s_DLO = null;
        private static object s_syncRoot = new Object();
        #endregion

        // Calculate this only when the class is created.
        static UserDLO()
        {
            // Using Enum.GetValues instead of ... .Distinct()... so that I don't have to reference a .NET4 (otherwise unnecessary) Linq DLL.
            Array vals = Enum.GetValues(typeof(PermissionType));
            // Counts one for the first value and one more each time the next value differs from
            // the previous one. Enum.GetValues returns values sorted, so duplicate-valued members
            // sit next to each other: values 0, 1, 1, 2 give 3. The enum must have at least one
            // member.
            int distValues = 1;
            int last = (int)vals.GetValue(0);
            for (int i = 1; i < vals.Length; ++i)
            {
                int v = (int)vals.GetValue(i);
                if (v != last)
                {
                    last = v;
                    ++distValues;
                }
            }

            // The field is readonly, so it can be assigned only here. NativeZenvatoUser's array
            // initializer reads NumberOfPermissions, which guarantees this constructor has run by
            // then.
            s_NumberOfPermissions = distValues;
        }

        public static int NumberOfPermissions { get { return s_NumberOfPermissions; } }
        #endregion

        #region ==============================================================Getters======================================================================
        /// <summary>
        /// Retrieves the current user DHO.
        /// </summary>
        /// <returns></returns>
        public UserDHO GetCurrentUserDHO()
        {
            // Stays null when the host check fails, so callers outside that host get null and no
            // native access is attempted.
            UserDHO userDHO = null;
            try
            {
                // Outside the Zenvato host, nothing is read from native code, and null is
                // returned.
                if (HostApplication.IsZenvato)
                {
                    // Marshal.PtrToStructure copies the native bytes into this existing object's
                    // fields according to the layout declared on NativeZenvatoUser.
                    NativeZenvatoUser activeUser = new NativeZenvatoUser();
                    Marshal.PtrToStructure(GetNativeGlobalPassword(), activeUser);

                    userDHO = CreateUserDHOFromNative(activeUser);
                }
            }
            catch (Exception)
            {
                // Any failure, including a native call or marshalling error, is logged and
                // rethrown unchanged, so the caller still sees the original exception.
                Log.ErrorFormat(LogFile.LogCategory.ERROR, "Current User not loaded from PAW");
                throw;
            }

            return userDHO;
        }

        private UserDHO CreateUserDHOFromNative(NativeZenvatoUser user)
        {
            // Only identity, password, revision and permission fields come from the native object;
            // every other field keeps the new UserDHO's defaults.
            UserDHO userDHO = new UserDHO();

            userDHO.UserID = user.UserName;
            // Any non-zero byte counts as inactive.
            userDHO.Inactive = (user.InactiveFlag != 0);
            userDHO.DeprecatedPassword = user.DeprecatedPassword;
            userDHO.Guid = user.Guid;
            userDHO.HashPassword = user.HashedPassword;
            userDHO.Salt = user.Salt;
            userDHO.MyRevision.RevisionNumber = user.LastUpdateCounter;
            // Copies one native permission entry per access level by index; the native array must
            // hold at least AccessLevels.Length entries.
            for (int i = 0; i < userDHO.AccessLevels.Length; ++i)
            {
                userDHO.AccessLevels[i] = (AccessLevel)user.PermissionIDs[i];
            }

            return userDHO;
        }

        protected override void SaveInternal(int groupNumber, EntityDHO dho, DbOperationContext dbOperation)
        {
            // The Permission row is saved first, and the role rows are rewritten afterwards using
            // the same operation context.
            base.SaveInternal(groupNumber, dho, dbOperation);

            UserDHO userDHO = (UserDHO)dho;

            UpdateUserRoles(userDHO, dbOperation);
        }

        /// <summary>
        /// Save a command that can either add or update a user record.
        /// </summary>
        /// <param name="dho"></param>
        /// <returns></returns>
        protected override IDbCommand SaveCommandForDHO(int groupNumber, EntityDHO dho, DbOperationContext dbOperation)
        {
            // Throws InvalidCastException when dho is not a UserDHO.
            UserDHO userDHO = (UserDHO)dho;
            IDbCommand command = null;

            bool isReusingCmd = false;
            command = dbOperation.CreateCommand();
            command.CommandType = CommandType.Text;
            // A new row gets an INSERT with LastUpdateCounter fixed at 1. An existing row gets an
            // UPDATE that writes the bound revision and matches only when GUID and the old
            // LastUpdateCounter are unchanged. Placeholders are bare ?, so parameters below bind
            // by the order they are added and must follow the column order of the chosen
            // statement.
            if (dho.IsAdded)
            {
                command.CommandText = string.Format(
                    "INSERT INTO {0}(UserID,Inactive,Data1,Data2,Data10,Data20,ExpirationDate,LogoutDateTime,LogoutMessage,LogoutNagInterval,FailedLoginsCount,LoginLockout,LoginLockoutTime,GUID,HistData101,HistData201,IsNonInteractive,EarliestLoginTime, LastUpdateCounter, Email, IsCloudOwner, CloudUserId, BIAccepted, BIToken, IsCloudUser) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 1, ?, ?, ?, ?, ?, ?)",
                    TableName);
                // UserID is bound only on insert; the UPDATE text has no UserID column, so an
                // existing user's ID is never changed here.
                AddParameter(command, isReusingCmd, ":User", DbType.String, userDHO.UserID);
            }
            else
            {
                command.CommandText = string.Format(
                  "UPDATE {0} SET Inactive=?, Data1=?, Data2=?, Data10=?, Data20=?, ExpirationDate=?, LogoutDateTime=?, LogoutMessage=?, "
                  + "LogoutNagInterval=?, FailedLoginsCount=?, LoginLockout=?, LoginLockoutTime=?, AdminReset=?, "
                  + "HistData101=?, HistData102=?, HistData103=?, HistData104=?, " +
                    "HistData201=?, HistData202=?, HistData203=?, HistData204=?, IsNonInteractive=?, EarliestLoginTime=?, "
                  + "LastUpdateCounter=?, Email=?, IsCloudOwner=?, CloudUserId=?, BIAccepted=?, BIToken=?, IsCloudUser=? "
                  + "WHERE GUID=? AND LastUpdateCounter=?", TableName);

            }
            byte[] key = ZenvatoHelpers.GetIt(13);
            // New short arrays start at zero, so every permission except the one copied below is
            // written as 0.
            short[] perms = new short[userDHO.AccessLevels.Length];

            //This is the only permission that *actually* persists because it maps to the "BasicsAdmin" system admin flag.
            perms[(int)PermissionType.BasicsAdmin] = (short)userDHO.AccessLevels[(int)PermissionType.BasicsAdmin];

            AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, userDHO.Inactive);
            AddEncryptedStringParameter(command, isReusingCmd, ":Data1", userDHO.DeprecatedPassword, EncryptionLevel.PEACH_CUSTOMER_DB, key, 17);
            AddEncryptedInt16ArrayParameter(command, isReusingCmd, ":Data2", perms, EncryptionLevel.PEACH_CUSTOMER_DB, key);
            AddParameter(command, ":Data10", DbType.String, userDHO.HashPassword);
            AddParameter(command, ":Data20", DbType.String, userDHO.Salt);
            // A null expiration date is bound as DBNull.Value so the column is stored as SQL NULL.
            if (userDHO.PasswordExpirationDate == null)
            {
                AddParameter(command, isReusingCmd, ":ExpirationDate", DbType.Date, DBNull.Value);
            }
            else
            {
                AddParameter(command, isReusingCmd, ":ExpirationDate", DbType.Date, userDHO.PasswordExpirationDate);
            }
            if (userDHO.LogoutDateTimeUTC == null)
            {
                AddParameter(command, isReusingCmd, ":LogoutDateTimeUTC", DbType.DateTime, DBNull.Value);
            }
            else
            {
                AddParameter(command, isReusingCmd, ":LogoutDateTimeUTC", DbType.DateTime, userDHO.LogoutDateTimeUTC);
            }
            AddParameter(command, isReusingCmd, ":LogoutMessage", DbType.String, userDHO.LogoutMessage);
            AddParameter(command, isReusingCmd, ":LogoutNagInterval", DbType.Int32, userDHO.LogoutNagInterval);
            AddParameter(command, isReusingCmd, ":FailedLoginsCount", DbType.Int32, userDHO.FailedLoginCount);
            AddParameter(command, isReusingCmd, ":LoginLockout", DbType.Byte, userDHO.LoginLockout);
            if (userDHO.LoginLockoutTime == null)
            {
                AddParameter(command, isReusingCmd, ":LoginLockoutTime", DbType.DateTime, DBNull.Value);
            }
            else
            {
                AddParameter(command, isReusingCmd, ":LoginLockoutTime", DbType.DateTime, userDHO.LoginLockoutTime);
            }

            // From here the two statements differ. The insert takes the GUID and only the newest
            // password and salt history entries. The update adds AdminReset, all four history
            // entries of each kind, the new revision, and then the GUID and old revision for its
            // WHERE clause.
            if (dho.IsAdded)
            {
                AddGuidParameter(command, isReusingCmd, ":Guid", userDHO.Guid);
                AddParameter(command, ":HistData101", DbType.String, userDHO.HashOldPasswords[0]);
                AddParameter(command, ":HistData201", DbType.String, userDHO.OldSalts[0]);
                AddParameter(command, isReusingCmd, ":IsNonInteractive", DbType.Byte, userDHO.IsNonInteractiveUser);
                AddParameter(command, isReusingCmd, ":EarliestLoginTime", DbType.DateTime, userDHO.EarliestLoginTime);
                AddParameter(command, isReusingCmd, ":Email", DbType.String, userDHO.Email);
                AddParameter(command, isReusingCmd, ":IsCloudOwner", DbType.Byte, userDHO.IsCloudOwner);
                AddGuidParameter(command, isReusingCmd, ":CloudUserId", userDHO.CloudUserId);
                AddParameter(command, isReusingCmd, ":BIAccepted", DbType.Byte, userDHO.HRBIAccepted);
                AddGuidParameter(command, isReusingCmd, ":BIToken", userDHO.HRBIToken);
                AddParameter(command, isReusingCmd, ":IsCloudUser", DbType.Byte, userDHO.IsCloudUser);
            }
            else
            {
                AddParameter(command, isReusingCmd, ":AdminReset", DbType.Byte, userDHO.AdminReset);
                // Binds HistData101 to HistData104 in order from HashOldPasswords[0..3], matching
                // the SET list; both history arrays must hold at least four entries.
                for (int j = 0; j < 4; j++)
                {
                    AddParameter(command, String.Format(":HistData10{0}", j + 1), DbType.String, userDHO.HashOldPasswords[j]);
                }
                for (int j = 0; j < 4; j++)
                {
                    AddParameter(command, String.Format(":HistData20{0}", j + 1), DbType.String, userDHO.OldSalts[j]);
                }
                AddParameter(command, isReusingCmd, ":IsNonInteractive", DbType.Byte, userDHO.IsNonInteractiveUser);
                AddParameter(command, isReusingCmd, ":EarliestLoginTime", DbType.DateTime, userDHO.EarliestLoginTime);
                // The stored revision plus one is written as the new LastUpdateCounter; for
                // example, 5 becomes 6.
                AddParameter(command, isReusingCmd, ":Revision", DbType.UInt32, userDHO.MyRevision.RevisionNumber + 1);
                AddParameter(command, isReusingCmd, ":Email", DbType.String, userDHO.Email);

                AddParameter(command, isReusingCmd, ":IsCloudOwner", DbType.Byte, userDHO.IsCloudOwner);
                AddGuidParameter(command, isReusingCmd, ":CloudUserId", userDHO.CloudUserId);
                AddParameter(command, isReusingCmd, ":BIAccepted", DbType.Byte, userDHO.HRBIAccepted);
                AddGuidParameter(command, isReusingCmd, ":BIToken", userDHO.HRBIToken);
                AddParameter(command, isReusingCmd, ":IsCloudUser", DbType.Byte, userDHO.IsCloudUser);

                // These last two fill the WHERE GUID=? AND LastUpdateCounter=? placeholders, so
                // they must stay at the end of the list.
                AddGuidParameter(command, isReusingCmd, ":Guid", userDHO.Guid);
                AddParameter(command, isReusingCmd, ":OrigRevision", DbType.UInt32, userDHO.MyRevision.RevisionNumber);
            }

            return command;
        }

        /// <summary>
        /// Adds insert values for the framework's generic insert path: a permission array zeroed
        /// except for one entry, the GUID, the inactive flag, the encrypted deprecated password and
        /// the user ID.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(
          EntityDHO baseDHO,
          IDbCommand command,
          DbOperationContext dbOperation,
          bool isReusingCmd)
        {
            UserDHO userDHO = (UserDHO)baseDHO;
            byte[] key = ZenvatoHelpers.GetIt(13);
            short[] perms = new short[userDHO.AccessLevels.Length];

            //This is the only permission that *actually* persists because it maps to the "BasicsAdmin" system admin flag.
            perms[(int)PermissionType.BasicsAdmin] = (short)userDHO.AccessLevels[(int)PermissionType.BasicsAdmin];

            AddEncryptedInt16ArrayParameter(command, isReusingCmd, ":Data2", perms, EncryptionLevel.PEACH_CUSTOMER_DB, key);

            AddGuidParameter(command, isReusingCmd, ":Guid", userDHO.Guid);
            AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, userDHO.Inactive);
            AddEncryptedStringParameter(command, isReusingCmd, ":Data1", userDHO.DeprecatedPassword, EncryptionLevel.PEACH_CUSTOMER_DB, key, 17);
            AddParameter(command, isReusingCmd, ":UserID", DbType.String, userDHO.UserID);

        }

        /// <summary>
        /// Only group 0 is accepted. Any other group number throws ApplicationException before the
        /// parameters after the switch are added.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(
          int groupNumber,
          EntityDHO baseDHO,
          IDbCommand command,
          DbOperationContext dbOperation,
          bool isReusingCmd)
        {
            UserDHO userDHO = (UserDHO)baseDHO;
            uint revision = userDHO.MyRevision.RevisionNumber;

            byte[] key = ZenvatoHelpers.GetIt(13);
            short[] perms = new short[userDHO.AccessLevels.Length];

            //This is the only permission that *actually* persists because it maps to the "BasicsAdmin" system admin flag.
            perms[(int)PermissionType.BasicsAdmin] = (short)userDHO.AccessLevels[(int)PermissionType.BasicsAdmin];

            switch (groupNumber)
            {
                case 0: // In Zenvato code they always set this group as well.
                    AddEncryptedInt16ArrayParameter(command, isReusingCmd, ":Data2", perms, EncryptionLevel.PEACH_CUSTOMER_DB, key);

                    AddGuidParameter(command, isReusingCmd, ":Guid", userDHO.Guid);
                    AddParameter(command, isReusingCmd, ":Inactive", DbType.Byte, userDHO.Inactive);
                    AddEncryptedStringParameter(command, isReusingCmd, ":Data1", userDHO.DeprecatedPassword, EncryptionLevel.PEACH_CUSTOMER_DB, key, 17);

                    AddParameter(command, isReusingCmd, ":Revision", DbType.UInt32, userDHO.MyRevision.RevisionNumber);
                    AddParameter(command, isReusingCmd, ":UserID", DbType.String, userDHO.UserID);
                    break;

                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",  
                        groupNumber.ToString(), this.GetType().Name));
            }
            AddGuidParameter(command, isReusingCmd, ":Guid", userDHO.Guid);
            AddParameter(command, isReusingCmd, ":ExpirationDate", DbType.Date, userDHO.PasswordExpirationDate);
            AddParameter(command, isReusingCmd, ":AdminReset", DbType.Byte, userDHO.AdminReset);
            AddParameter(command, isReusingCmd, ":LogoutDateTimeUTC", DbType.DateTime, userDHO.LogoutDateTimeUTC);
            AddParameter(command, isReusingCmd, ":LogoutMessage", DbType.String, userDHO.LogoutMessage);
            AddParameter(command, isReusingCmd, ":LogoutNagInterval", DbType.Int32, userDHO.LogoutNagInterval);
            AddParameter(command, isReusingCmd, ":FailedLoginsCount", DbType.Int32, userDHO.FailedLoginCount);
            AddParameter(command, isReusingCmd, ":LoginLockout", DbType.Byte, userDHO.LoginLockout);
            AddParameter(command, isReusingCmd, ":LoginLockoutTime", DbType.DateTime, userDHO.LoginLockoutTime);
            AddParameter(command, isReusingCmd, ":Revision", DbType.UInt32, revision);
        }
        #endregion

        #region ==========================================================DeleteActions==========================================================================

        /// <summary>
        /// For each key whose parameters can be built, the user's UserRoles rows are deleted before
        /// the base class deletes the Permission rows. Keys for which CreateDbParametersForKey
        /// returns false skip the role delete but are still passed to the base delete.
        /// </summary>
        public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
        {
            foreach (KeyInfoBase keyInfo in keyCollection)
            {
                IDbDataParameter[] parameters;
                if (CreateDbParametersForKey(keyInfo, out parameters))
                {
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        // Builds the parameter name from the role table's user-GUID column, so the
                        // statement's name and the parameter's name match.
                        string UserRoleParameterName = DbManager.Instance.FormatParameter("p" + UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.UserGuid));
                        StringBuilder strCmd = new StringBuilder();
                        strCmd.AppendFormat(EntityDLO.SqlStringManager.GetString("DeleteFrom"),
                            UserRoleDLO.Instance.TableName);
                        strCmd.Append(EntityDLO.SqlStringManager.GetString("Where"));
                        strCmd.Append(String.Format(" {0} = {1} ", DbManager.Instance.FormatIdentifier(UserRoleDLO.Instance.ColumnNameFromEnum(UserRoleProperty.UserGuid)),
                          UserRoleParameterName));

                        // Reuses the first key parameter, renamed, as the value matched against
                        // the role table's user-GUID column.
                        parameters[0].ParameterName = UserRoleParameterName;
                        command.CommandText = strCmd.ToString();
                        command.Parameters.Add(parameters[0]);
                        command.ExecuteNonQuery();
                    }
                }
            }

            // Runs after every key's role rows have been handled, so the parent rows go last.
            base.DeleteKeys(keyCollection, dbOperation);
        }

        #endregion =========================================================SelectActions===========================================================================

        /// <summary>
        /// Encrypts the string with the same level and key helper used for Data1 and returns the
        /// encrypted bytes as Base64 text.
        /// </summary>
        private string EncryptAndCovnertToBase64(string str)
        {
            byte[] key = ZenvatoHelpers.GetIt(13);

            byte[] bytes = Encryption.EncryptStringAsByteArray(str, EncryptionLevel.PEACH_CUSTOMER_DB, key, 17);
            string base64 = Convert.ToBase64String(bytes);
            return base64;
        }

        /// <summary>
        /// Compares given password to most recent password storage.
        /// </summary>
        /// <returns>true if password has changed.</returns>
        public bool PasswordHasChanged(UserDHO userDHO)
        {
            // HashOldPasswords[0] is compared as the most recent stored hash. The test is ordinal
            // string inequality, so two null values count as unchanged.
            string compare = userDHO.HashPassword;
            return (compare != userDHO.HashOldPasswords[0]);
        }

        /// <summary>
        /// Returns the company user password.
        /// </summary>
        /// <returns>A base64 encoded string or null if the process fails.</returns>
        public string GetCompanyUserPassword(DbOperationContext dbOperation)
        {
            IDbCommand command = dbOperation.CreateCommand();

            // The company user is the row whose UserID is the empty string. Data1 is cast to
            // exactly 17 bytes so it has the binary width the encrypted value is stored with.
            command.CommandText = "SELECT TOP 1 CAST(Data1 as BINARY(17)) as BinaryPassword FROM Permission WHERE UserID = ''";

            command.CommandType = CommandType.Text;

            string result = null;

            Log.DebugFormat(LogFile.LogCategory.TRANSACTION, "Loading company user: {0}", Helpers.DumpCommandAndParameters(command));

            CommandBehavior behavior = CommandBehavior.SingleResult;

            using (IDataReader reader = command.ExecuteReader(behavior))
            {
                // With no matching row, result stays null.
                if (reader.Read())
                {
                    byte[] key = ZenvatoHelpers.GetIt(13);

                    result = GetEncryptedString(reader, 0, EncryptionLevel.PEACH_CUSTOMER_DB, key);
                }
            }

            return result;
        }

        /// <summary>
        /// Indicates that users permissions are turned on and used for security.
        /// </summary>
        /// <returns>true if system security is enabled, false otherwise.</returns>
        public bool IsUserSecurityEnabled(DbOperationContext dbOperation)
        {
            IDbCommand command = dbOperation.CreateCommand();

            // Counts users with a non-blank ID after trimming trailing spaces, who are active
            // (Inactive = 0) and interactive. The company user's blank ID is therefore excluded.
            command.CommandText = "SELECT COUNT(*) FROM Permission WHERE RTRIM(UserID) <> '' AND 0 = Inactive AND 0 = IsNonInteractive";

            command.CommandType = CommandType.Text;

            int nonInactiveCount = (int)command.ExecuteScalar();

            // One qualifying user is enough: a count of 1 returns true and 0 returns false.
            return (1 <= nonInactiveCount);
        }

        protected override void FillDHOFromReader(
          int groupNumber,
          IDataRecord record,
          EntityDHO baseDHO,
          ref int currentColumn)
        {
            // currentColumn arrives positioned after any base-class columns. Each read advances
            // it, so the order below must match SelectFieldsForGroup column for column.
            UserDHO userDHO = (UserDHO)baseDHO;

            switch (groupNumber)
            {
                case 0:     // Basic group
                    byte[] key = ZenvatoHelpers.GetIt(13);

                    // Column Data2 holds the permission array encrypted. Only AccessLevels.Length
                    // entries are copied, so the decrypted array must have at least that many.
                    short[] perms = GetEncryptedInt16Array(record, currentColumn++, EncryptionLevel.PEACH_CUSTOMER_DB, key);
                    for (int ii = 0; ii < userDHO.AccessLevels.Length; ++ii)
                    {
                        userDHO.AccessLevels[ii] = (AccessLevel)perms[ii];
                    }

                    userDHO.Guid = GetGuid(record, currentColumn++);
                    userDHO.Inactive = GetBooleanByte(record, currentColumn++);

                    userDHO.DeprecatedPassword = GetEncryptedString(record, currentColumn++, EncryptionLevel.PEACH_CUSTOMER_DB, key);

                    userDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                    userDHO.UserID = GetString(record, currentColumn++);
                    // For nullable dates the column is checked first, and the index is advanced by
                    // hand on the null branch, because GetDateTime is not called there to advance
                    // it.
                    if (record.IsDBNull(currentColumn))
                    {
                        userDHO.PasswordExpirationDate = null;
                        ++currentColumn;
                    }
                    else
                    {
                        userDHO.PasswordExpirationDate = GetDateTime(record, currentColumn++);
                    }
                    userDHO.AdminReset = GetBooleanByte(record, currentColumn++);
                    if (record.IsDBNull(currentColumn))
                    {
                        userDHO.LogoutDateTimeUTC = null;
                        ++currentColumn;
                    }
                    else
                    {
                        userDHO.LogoutDateTimeUTC = GetDateTime(record, currentColumn++);
                    }
                    userDHO.LogoutMessage = GetString(record, currentColumn++);
                    userDHO.LogoutNagInterval = GetInt32(record, currentColumn++);
                    userDHO.FailedLoginCount = GetInt32(record, currentColumn++);
                    userDHO.LoginLockout = GetBooleanByte(record, currentColumn++);

                    if (record.IsDBNull(currentColumn))
                    {
                        userDHO.LoginLockoutTime = null;
                        ++currentColumn;
                    }
                    else
                    {
                        userDHO.LoginLockoutTime = GetDateTime(record, currentColumn++);
                    }

                    userDHO.EarliestLoginTime = GetNullableDateTime(record, currentColumn++);
                    userDHO.IsNonInteractiveUser = GetBooleanByte(record, currentColumn++);
                    // Reads HistData101 to HistData104, then Data10, then HistData201 to
                    // HistData204 and Data20, in the same order as the select list.
                    for (int i = 0; i < 4; ++i)
                    {
                        userDHO.HashOldPasswords[i] = GetString(record, currentColumn++);
                    }
                    userDHO.HashPassword = GetString(record, currentColumn++);
                    for (int i = 0; i < 4; ++i)
                    {
                        userDHO.OldSalts[i] = GetString(record, currentColumn++);
                    }
                    userDHO.Salt = GetString(record, currentColumn++);
                    userDHO.Email = GetString(record, currentColumn++);
                    userDHO.IsCloudOwner = GetBooleanByte(record, currentColumn++);
                    userDHO.CloudUserId = GetGuid(record, currentColumn++);
                    userDHO.HRBIAccepted = GetBooleanByte(record, currentColumn++);
                    userDHO.HRBIToken = GetGuid(record, currentColumn++);
                    userDHO.IsCloudUser = GetBooleanByte(record, currentColumn++);
                    // Marks the freshly loaded object as unchanged, so filling its properties does
                    // not count as a pending edit.
                    userDHO.IsUnchanged = true;
                    break;

                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                      groupNumber.ToString(), this.GetType().Name));
            }
        }

        private void UpdateUserRoles(UserDHO userDHO, DbOperationContext dbOperation)
        {
            // Replaces the user's role links entirely: every existing UserRoles row for the user's
            // GUID is deleted, and one row is inserted per role in userDHO.Roles. An empty Roles
            // collection leaves the user with no roles.
            IDbCommand command = dbOperation.CreateCommand();

            command.CommandText = string.Format("DELETE FROM UserRoles WHERE permissGuid = ?", new object[0]);
            AddGuidParameter(command, ":permissGuid", userDHO.Guid);

            int rowsAffected = command.ExecuteNonQuery();
            // The changeset recorder, when one is set, is given each executed statement.
            if (DbInstances.ChangesetRecorder != null)
            {
                DbInstances.ChangesetRecorder.CaptureChangeset(command, "UserRoles", dbOperation);
            }

            // The same command is reused. The permissGuid parameter added for the DELETE stays at
            // index 0 and supplies the first VALUES placeholder.
            command.CommandText = string.Format(
                "INSERT INTO UserRoles(permissGUID, roleGuid) VALUES (?, ?)",
                new object[0]);

            // Adds the second parameter once with an empty GUID; the loop then overwrites only its
            // value for each role before executing.
            AddGuidParameter(command, ":roleGuid", Guid.Empty);
            IDbDataParameter parameter = command.Parameters[1] as IDbDataParameter;
            foreach (RoleDHO role in userDHO.Roles)
            {
                parameter.Value = role.Guid.ToByteArray();
                rowsAffected = command.ExecuteNonQuery();
                if (DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(command, "UserRoles", dbOperation);
                }
            }
        }

        /// <summary>
        /// Gets the interactive users count.
        /// </summary>
        public int QueryInteractiveUserCount()
        {
            int sum = 0;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                // Get the current number of interactive users.
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandType = CommandType.Text;
                // Counts every row marked interactive, inactive ones and the blank-ID row
                // included, which differs from the filter in IsUserSecurityEnabled.
                command.CommandText = string.Format("SELECT COUNT(*) FROM {0} where 0 = IsNonInteractive"
                    , TableName, UserProperty.IsNonInteractiveUser);
                sum = (int)command.ExecuteScalar();
            }

            return sum;
        }

        public bool DoesCloudOwnerExist()
        {
            int count = 0;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandType = CommandType.Text;
                // Any positive count means at least one row carries the cloud-owner flag.
                command.CommandText = string.Format("SELECT COUNT(*) FROM {0} where 1 = IsCloudOwner", TableName);
                count = (int)command.ExecuteScalar();
            }

            return (count > 0);
        }

        /// <summary>
        /// Gets the email of the user with IsCloudOwner flag
        /// </summary>
        /// <returns>The email of the cloud owner user</returns>
        public string GetCloudOwnerEmail()
        {
            string cloudOwnerEmail = String.Empty;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("SELECT Email FROM {0} where 1 = IsCloudOwner", TableName);

                // ExecuteScalar returns the first column of the first row, or null when no row has
                // the flag, in which case String.Empty is kept. A NULL Email value becomes null
                // through the as-cast.
                object result = command.ExecuteScalar();
                if (result != null)
                {
                    cloudOwnerEmail = result as string;
                }
            }

            return cloudOwnerEmail;
        }

        #region KeyInformation

        /// <summary>
        /// Override to support additional key types for key queries
        /// </summary>
        public override bool CreateDbParametersForKey(KeyInfoBase keyInfo, out IDbDataParameter[] retParams)
        {
            retParams = null;

            // Key lengths are checked first; a key that fails returns false with retParams still
            // null.
            bool ret = ValidateKeyLengths(keyInfo);

            if (ret)
            {
                ret = false;

                // A key with two string parts is treated as user ID plus password and produces two
                // parameters. Any other key type is handled by the base class.
                KeyInfo<string, string> userPasswordKey = keyInfo as KeyInfo<string, string>;
                if (null != userPasswordKey)
                {
                    retParams = new IDbDataParameter[2];

                    retParams[0] = CreateDbParameter(userPasswordKey.Key);

                    // Encrypt our password, because that's how it is stored in the DB. Create a parameter out of that.
                    byte[] key = ZenvatoHelpers.GetIt(13);
                    byte[] pwByteArray = Encryption.EncryptStringAsByteArray(userPasswordKey.Key2
                        , EncryptionLevel.PEACH_CUSTOMER_DB, key, 17);
                    // The parameter is binary with its size set to the length of the encrypted
                    // bytes, so the comparison is made against the encrypted form stored in the
                    // table.
                    retParams[1] = DbManager.Instance.CreateParameter(string.Empty, pwByteArray, DbType.Binary, ParameterDirection.Input, pwByteArray.Length);

                    ret = true;
                }
                else
                {
                    // Figure it out in the base class.
                    ret = base.CreateDbParametersForKey(keyInfo, out retParams);
                }
            }

            return ret;
        }

        /// <summary>
        /// Override to support additional key types for keys
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyColumns = null;

            // Tests run in order: a string key maps to UserID, a PasswordKey to the Data1 column,
            // and a Guid key to GUID. Any other type is logged and rejected with
            // ArgumentException.
            if (key is KeyInfo<string>)
            {
                keyColumns = new string[] { ColumnNameFromEnum(UserProperty.UserID) };
            }
            else if (key is KeyInfo<KeyInfoWrapper.PasswordKey>)
            {
                keyColumns = new string[] { ColumnNameFromEnum(UserProperty.DeprecatedPassword) };
            }
            else if (key is KeyInfo<Guid>)
            {
                keyColumns = new string[] { ColumnNameFromEnum(UserProperty.Guid) };
            }
            else
            {
                // This is such an important fatal error that we can't show a missing resource message. Must log.
                Log.Error(LogFile.LogCategory.ERROR, "Bad key type given for User");
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyColumns;
        }
        #endregion

        #region ==============================================================Helpers======================================================================

        public UserLogoutInfo GetLogoutInfo(UserDHO dho)
        {
            // Fields that are not read from the row keep UserLogoutInfo's defaults.
            UserLogoutInfo result = new UserLogoutInfo();
            int messageDurationSeconds = 0;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandType = CommandType.Text;
                // The LEFT JOIN ON 1=1 returns the user's row even when the ManualLogoutOptions
                // preference is missing, with MessageDurationMin then null. NOW() supplies the
                // database server's clock as ServerLocalTime.
                command.CommandText = string.Format(
@"SELECT Users.{0}, Users.{1}, NOW() as ServerLocalTime, SysPrefs.Number as MessageDurationMin
            FROM Permission as Users
                LEFT JOIN (SELECT Number FROM SystemPreference WHERE Name='ManualLogoutOptions') as SysPrefs ON 1=1
            WHERE UserID=?"
                    , ColumnNameFromEnum(UserProperty.LogoutDateTimeUTC)
                    , ColumnNameFromEnum(UserProperty.LogoutMessage)
                );
                AddParameter(command, ":UserId", DbType.String, dho.UserID);

                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The third argument appears to be the fallback used when a column is
                        // null.
                        result.LogoutDateTime = GetDateTime(reader, 0, DateTime.MinValue);
                        result.LogoutMessage = GetString(reader, 1, string.Empty);
                        result.ServerDateTime = GetDateTime(reader, 2, DateTime.MinValue);

                        // The preference holds minutes; for example, 15 becomes 900 seconds.
                        messageDurationSeconds = GetInt32(reader, 3, 0) * 60;
                    }
                }
            }

            // DateTime.MinValue means no logout is scheduled, and the message start is then left
            // unset.
            if (result.LogoutDateTime != DateTime.MinValue)
            {
                // Subtracting the duration is done only when it cannot go below DateTime.MinValue,
                // where AddSeconds would throw. For example, a logout at 10:30 with 900 seconds
                // gives a message start of 10:15.
                if ((result.LogoutDateTime - DateTime.MinValue).TotalSeconds >= messageDurationSeconds)
                {
                    result.LogoutMessageStartDateTime = result.LogoutDateTime.AddSeconds(-messageDurationSeconds);
                }
            }

            return result;
        }

        public bool GettingLoggedOut(UserDHO dho)
        {
            bool ret = false;

            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();
                command.CommandType = CommandType.Text;
                // Matches only when the user's LogoutDateTime is now or later on the server clock.
                // A NULL LogoutDateTime fails the comparison, so no row is returned.
                command.CommandText = string.Format(
@"SELECT UserID from Permission where UserID=? and NOW()<=LogoutDateTime");
                AddParameter(command, ":UserId", DbType.String, dho.UserID);

                string matchingUserId = (string)command.ExecuteScalar();

                // No matching row makes ExecuteScalar return null, which yields false.
                ret = !string.IsNullOrEmpty(matchingUserId);
            }

            return ret;
        }
        #endregion
    }
}
