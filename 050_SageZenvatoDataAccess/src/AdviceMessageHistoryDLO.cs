/*
 * Moves advice message history rows between AdviceMessageHistoryDHO objects and the
 * AdviceMessageHistory table through one shared instance. For reads, SelectFieldsForGroup builds
 * the column list, and FillDHOFromReader must consume the columns in that same order. For writes,
 * the insert and update builders add parameters in the order of the placeholders in the column and
 * where clauses. Updates match on GuidKey plus the current LastUpdateCounter and store that
 * counter plus one. After an insert, RecordNumber is copied from the first command parameter. Only
 * group 0 is supported; any other group number throws.
 */
namespace Sage.Zenvato.DataAccess;

using System;
using System.Data;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

public class AdviceMessageHistoryDLO : ZenvatoDLO
{
    #region Fields

    /// <summary>
    /// Lock object used only while the single instance is being created.
    /// </summary>
    private static object s_syncRoot = new object();

    /// <summary>
    /// Marked volatile so that a thread reading a non-null s_DLO outside the lock also sees a fully
    /// constructed object.
    /// </summary>
    private static volatile AdviceMessageHistoryDLO s_DLO;

    #endregion

    #region Public Properties

    public override string TableName
    {
        get { return "AdviceMessageHistory"; }
    }

    /// <summary>
    /// Rows are addressed by GuidKey, which matches the DHO's Key. LookupKeyColumnNames also
    /// accepts RecordNumber when the key is an int.
    /// </summary>
    public override string PrimaryKeyColumnNames
    {
        get { return "GuidKey"; }
    }

    public override string RevisionColumnNames
    {
        // Both name-mapping methods send the Revision property to this column.
        get { return "LastUpdateCounter"; }
    }

    public static AdviceMessageHistoryDLO Instance
    {
        get
        {
            // Double-checked locking. The outer test skips the lock once the instance exists. The
            // inner test stops two threads that both saw null from each creating an instance.
            if (null == s_DLO)
            {
                lock(s_syncRoot)
                {
                    if (null == s_DLO)
                    {
                        s_DLO = new AdviceMessageHistoryDLO();
                    }
                }
            }
            return s_DLO;
        }
    }
    #endregion

    #region Public methods

    public override EntityDHO CreateDHO()
    {
        // Gives the framework an empty holder, which FillDHOFromReader then fills from a row.
        return new AdviceMessageHistoryDHO();
    }

    /// <summary>
    /// The cast assumes value is an AdviceMessageHistoryProperty. A member that is not listed
    /// leaves columnName null, so the caller gets null rather than an exception. Revision is the
    /// only case whose column name differs from the property name.
    /// </summary>
    public override string ColumnNameFromEnum(Enum value)
    {
        string columnName = null;
        switch((AdviceMessageHistoryProperty)value)
        {
            case AdviceMessageHistoryProperty.RecordNumber:
                columnName = "RecordNumber";
                break;
            case AdviceMessageHistoryProperty.GuidKey:
                columnName = "GuidKey";
                break;
            case AdviceMessageHistoryProperty.RuleGuid:
                columnName = "RuleGuid";
                break;
            case AdviceMessageHistoryProperty.UserGuid:
                columnName = "UserGuid";
                break;
            case AdviceMessageHistoryProperty.WindowTitleHash:
                columnName = "WindowTitleHash";
                break;
            case AdviceMessageHistoryProperty.MessageGuid:
                columnName = "MessageGuid";
                break;
            case AdviceMessageHistoryProperty.Title:
                columnName = "Title";
                break;
            case AdviceMessageHistoryProperty.Timestamp:
                columnName = "Timestamp";
                break;
            case AdviceMessageHistoryProperty.IsBookmarked:
                columnName = "IsBookmarked";
                break;
            case AdviceMessageHistoryProperty.DisplayActionPayload:
                columnName = "DisplayActionPayload";
                break;
            case AdviceMessageHistoryProperty.Revision:
                columnName = "LastUpdateCounter";
                break;
        }
        return columnName;
    }

    /// <summary>
    /// The same mapping keyed by property name; for example, "Revision" gives "LastUpdateCounter"
    /// and an unlisted name such as "Foo" gives null.
    /// </summary>
    public override string ColumnNameFromProperty(string propertyName)
    {
        string columnName = null;
        switch(propertyName)
        {
            case "RecordNumber":
                columnName = "RecordNumber";
                break;
            case "GuidKey":
                columnName = "GuidKey";
                break;
            case "RuleGuid":
                columnName = "RuleGuid";
                break;
            case "UserGuid":
                columnName = "UserGuid";
                break;
            case "WindowTitleHash":
                columnName = "WindowTitleHash";
                break;
            case "MessageGuid":
                columnName = "MessageGuid";
                break;
            case "Title":
                columnName = "Title";
                break;
            case "Timestamp":
                columnName = "Timestamp";
                break;
            case "IsBookmarked":
                columnName = "IsBookmarked";
                break;
            case "DisplayActionPayload":
                columnName = "DisplayActionPayload";
                break;
            case "Revision":
                columnName = "LastUpdateCounter";
                break;
        }
        return columnName;
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// Protected, so callers obtain the object through Instance rather than by constructing one.
    /// </summary>
    protected AdviceMessageHistoryDLO()
    {
    }

    /// <summary>
    /// Builds one typed parameter holding the DHO's current value of the property named by
    /// sortOrder and adds it to the command under parameterName. Guids are sent as their 16-byte
    /// ToByteArray form. The two short strings are sized 30 and 50, while DisplayActionPayload is
    /// given no size.
    /// </summary>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName
        , PropertySortOrder sortOrder, EntityDHO dho)
    {
        AdviceMessageHistoryDHO t = (AdviceMessageHistoryDHO)dho;
        IDbDataParameter parameter = command.CreateParameter();
            switch((AdviceMessageHistoryProperty)sortOrder.Property)
        {
            case AdviceMessageHistoryProperty.RecordNumber:
            {
                parameter.Value = t.RecordNumber;
                parameter.DbType = DbType.Int32;
                break;
            }
            case AdviceMessageHistoryProperty.GuidKey:
            {
                parameter.Value = t.GuidKey.ToByteArray();
                parameter.DbType = DbType.Binary;
                parameter.Size = 16;
                break;
            }
            case AdviceMessageHistoryProperty.RuleGuid:
            {
                parameter.Value = t.RuleGuid.ToByteArray();
                parameter.DbType = DbType.Binary;
                parameter.Size = 16;
                break;
            }
            case AdviceMessageHistoryProperty.UserGuid:
            {
                parameter.Value = t.UserGuid.ToByteArray();
                parameter.DbType = DbType.Binary;
                parameter.Size = 16;
                break;
            }
            case AdviceMessageHistoryProperty.WindowTitleHash:
            {
                parameter.Value = t.WindowTitleHash;
                parameter.DbType = DbType.String;
                parameter.Size = 30;
                break;
            }
            case AdviceMessageHistoryProperty.MessageGuid:
            {
                parameter.Value = t.MessageGuid.ToByteArray();
                parameter.DbType = DbType.Binary;
                parameter.Size = 16;
                break;
            }
            case AdviceMessageHistoryProperty.Title:
            {
                parameter.Value = t.Title;
                parameter.DbType = DbType.String;
                parameter.Size = 50;
                break;
            }
            case AdviceMessageHistoryProperty.Timestamp:
            {
                parameter.Value = t.Timestamp;
                parameter.DbType = DbType.DateTime;
                break;
            }
            case AdviceMessageHistoryProperty.IsBookmarked:
            {
                // The bool is bound as DbType.Byte, matching the byte column that
                // FillDHOFromReader reads back with GetBooleanByte.
                parameter.Value = t.IsBookmarked;
                parameter.DbType = DbType.Byte;
                break;
            }
            case AdviceMessageHistoryProperty.DisplayActionPayload:
            {
                parameter.Value = t.DisplayActionPayload;
                parameter.DbType = DbType.String;
                break;
            }
            case AdviceMessageHistoryProperty.Revision:
            {
                parameter.Value = t.Revision;
                parameter.DbType = DbType.UInt32;
                break;
            }
        // Any property not listed throws here, whereas ColumnNameFromEnum returns null for the
        // same input.
        default:
            throw (new InvalidCastException("Unknown property given."));
        }
        parameter.ParameterName = parameterName;
        command.Parameters.Add(parameter);
        return parameter;
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// The key's generic type selects the lookup column: KeyInfo&lt;int&gt; looks up by
    /// RecordNumber and KeyInfo&lt;Guid&gt; by GuidKey. Any other key type is logged and then
    /// rejected with an ArgumentException.
    /// </summary>
    protected override string[] LookupKeyColumnNames(KeyInfoBase key)
    {
        string[] names = null;
        if (key is KeyInfo<int>)
        {
            names = new string[]{"RecordNumber"};
        }
        else if (key is KeyInfo<Guid>)
        {
            names = new string[]{"GuidKey"};
        }
        else
        {
            Log.Error(LogFile.LogCategory.Program, "Bad key type given for AdviceMessageHistory");
            throw new ArgumentException("Unknown key type", "key");
        }
        return names;
    }

    /// <summary>
    /// Runs after the base post-processing. Only inserts of group 0 on a row flagged as added take
    /// the value of the first command parameter into RecordNumber. If that parameter is not an
    /// IDbDataParameter, nothing is copied.
    /// </summary>
    protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho,
        int groupNumber, DbOperationContext dbOperation, IDbCommand command)
    {
        base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

        if (operation == DbOperationType.Insert)
        {
            AdviceMessageHistoryDHO t = (AdviceMessageHistoryDHO)dho;
            if ((groupNumber == 0 && t.IsAdded))
            {
                // Index 0 is expected to hold the :RecordNumber output parameter that
                // AddInsertCommandParametersForDHO registers before its other parameters.
                IDbDataParameter outputParam =  command.Parameters[0]  as IDbDataParameter;
                if (null != outputParam)
                {
                    t.RecordNumber = Convert.ToInt32(outputParam.Value);
                }
            }
        }
    }

    /// <summary>
    /// Reads positionally from currentColumn, which the base call may already have advanced past
    /// its own columns. The order here must match SelectFieldsForGroup exactly, and each read moves
    /// currentColumn on by one, so any later reader continues after these eleven columns.
    /// </summary>
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
        EntityDHO baseDHO, ref int currentColumn)
    {
        base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
        AdviceMessageHistoryDHO t = (AdviceMessageHistoryDHO)baseDHO;

        if (groupNumber == 0)
        {
            t.RecordNumber = GetInt32(record, currentColumn++);
            t.GuidKey = GetGuid(record, currentColumn++);
            t.RuleGuid = GetGuid(record, currentColumn++);
            t.UserGuid = GetGuid(record, currentColumn++);
            t.WindowTitleHash = GetString(record, currentColumn++);
            t.MessageGuid = GetGuid(record, currentColumn++);
            t.Title = GetString(record, currentColumn++);
            t.Timestamp = GetDateTime(record, currentColumn++);
            t.IsBookmarked = GetBooleanByte(record, currentColumn++);
            t.DisplayActionPayload = GetString(record, currentColumn++);
            // The counter is stored in MyRevision, which is the value the insert, update and where
            // builders later bind.
            t.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);

            // A row that has just been filled from the database is flagged as unchanged.
            t.IsUnchanged = true;
        }
        else
        {
            throw (new ApplicationException(string.Format(
                "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
        }
    }

    /// <summary>
    /// Appends this table's quoted column names to whatever the base selects, adding a separator
    /// only when the base returned text. For example, an empty base result gives just the eleven
    /// names, and a base of "\"X\"" gives "\"X\", \"RecordNumber\", ...". This order defines the
    /// order in which FillDHOFromReader reads.
    /// </summary>
    protected override string SelectFieldsForGroup(int groupNumber)
    {
        string colNames = base.SelectFieldsForGroup(groupNumber);

        if ((null != colNames  &&  0 < colNames.Length))
        {
            colNames += ", ";
        }
        if (groupNumber == 0)
        {

            colNames += "\"RecordNumber\", \"GuidKey\", \"RuleGuid\", \"UserGuid\", \"WindowTitleHash\", \"MessageGuid\""
                 + ", \"Title\", \"Timestamp\", \"IsBookmarked\", \"DisplayActionPayload\", \"LastUpdateCounter\"";
        }
        else
        {
            throw (new ApplicationException(string.Format(
                "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
        }
        return colNames;
    }

    /// <summary>
    /// Adds the insert parameters in column order after any parameters the base adds. RecordNumber
    /// is an output placeholder with the value 0. LastUpdateCounter is written as the in-memory
    /// revision plus one, so a revision of 0 is stored as 1.
    /// </summary>
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command
        , DbOperationContext dbOperation, bool isReusingCmd)
    {
        base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

        IDbDataParameter parameter;

        AdviceMessageHistoryDHO t = (AdviceMessageHistoryDHO)baseDHO;
        parameter = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
        parameter.Direction = ParameterDirection.Output;

        parameter = AddGuidParameter(command, isReusingCmd, ":GuidKey", t.GuidKey);

        parameter = AddGuidParameter(command, isReusingCmd, ":RuleGuid", t.RuleGuid);

        parameter = AddGuidParameter(command, isReusingCmd, ":UserGuid", t.UserGuid);

        parameter = AddParameter(command, isReusingCmd, ":WindowTitleHash", DbType.String, t.WindowTitleHash);

        parameter = AddGuidParameter(command, isReusingCmd, ":MessageGuid", t.MessageGuid);

        parameter = AddParameter(command, isReusingCmd, ":Title", DbType.String, t.Title);

        parameter = AddParameter(command, isReusingCmd, ":Timestamp", DbType.DateTime, t.Timestamp);
        parameter = AddParameter(command, isReusingCmd, ":IsBookmarked", DbType.Byte, t.IsBookmarked);
        // The payload goes through the long-text helper rather than a sized string parameter.
        parameter = AddLongvarcharParameter(command, isReusingCmd, ":DisplayActionPayload"
            , t.DisplayActionPayload);
        parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32
            , t.MyRevision.RevisionNumber + 1);
    }

    /// <summary>
    /// Binds values in the order of the SET placeholders from GetUpdateColumnsForGroup.
    /// RecordNumber is not included, so an update never rewrites it. LastUpdateCounter is bound as
    /// the current revision, and the "?+1" in the SET clause adds one; for example, revision 4 is
    /// stored as 5.
    /// </summary>
    protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO
        , IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
        base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation
            , isReusingCmd);
        IDbDataParameter parameter;

        AdviceMessageHistoryDHO t = (AdviceMessageHistoryDHO)baseDHO;

        if (groupNumber == 0)
        {
            parameter = AddGuidParameter(command, isReusingCmd, ":GuidKey", t.GuidKey);

            parameter = AddGuidParameter(command, isReusingCmd, ":RuleGuid", t.RuleGuid);

            parameter = AddGuidParameter(command, isReusingCmd, ":UserGuid", t.UserGuid);

            parameter = AddParameter(command, isReusingCmd, ":WindowTitleHash", DbType.String, t.WindowTitleHash);

            parameter = AddGuidParameter(command, isReusingCmd, ":MessageGuid", t.MessageGuid);

            parameter = AddParameter(command, isReusingCmd, ":Title", DbType.String, t.Title);

            parameter = AddParameter(command, isReusingCmd, ":Timestamp", DbType.DateTime, t.Timestamp);
            parameter = AddParameter(command, isReusingCmd, ":IsBookmarked", DbType.Byte, t.IsBookmarked);
            parameter = AddLongvarcharParameter(command, isReusingCmd, ":DisplayActionPayload"
                , t.DisplayActionPayload);
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32
                , t.MyRevision.RevisionNumber);
        }
        else
        {
            throw (new ApplicationException(string.Format(
                "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
        }
    }

    /// <summary>
    /// Binds the two where placeholders, GuidKey and then LastUpdateCounter, after the update
    /// values. The expected counter is the in-memory revision. For any group number above 0 it is
    /// raised by one; for example, revision 4 with group 1 expects 5.
    /// </summary>
    protected override void AddUpdateWhereParametersForDHO(int groupNumber,
        EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation
        , bool isReusingCmd)
    {
        base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

        IDbDataParameter parameter;

        AdviceMessageHistoryDHO t = (AdviceMessageHistoryDHO)baseDHO;

        parameter = AddGuidParameter(command, isReusingCmd, ":WhGuidKey", t.GuidKey);
        uint wildRevision = t.MyRevision.RevisionNumber;
        if (0 < groupNumber)
        {
            ++wildRevision;
        }
        parameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32
            , wildRevision);
    }

    /// <summary>
    /// Builds the SET clause for group 0. Each ? matches, in order, one parameter from
    /// AddUpdateCommandParametersForDHO. The last placeholder is the counter, so the stored value
    /// becomes the bound revision plus one.
    /// </summary>
    protected override string GetUpdateColumnsForGroup(int groupNumber)
    {
        string colNames = base.GetUpdateColumnsForGroup(groupNumber);

        if ((null != colNames  &&  0 < colNames.Length))
        {
            colNames += ", ";
        }
        if (groupNumber == 0)
        {
            colNames += "\"GuidKey\" = ?"
                + ", \"RuleGuid\" = ?"
                + ", \"UserGuid\" = ?"
                + ", \"WindowTitleHash\" = ?"
                + ", \"MessageGuid\" = ?"
                + ", \"Title\" = ?"
                + ", \"Timestamp\" = ?"
                + ", \"IsBookmarked\" = ?"
                + ", \"DisplayActionPayload\" = ?"
                + ", \"LastUpdateCounter\" = ?+1"
                 ;
        }
        else
        {
            throw (new ApplicationException(string.Format(
                "Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name)));
        }
        return colNames;
    }

    /// <summary>
    /// Combines the base filter with this table's key and counter match. For example, an empty base
    /// gives only tableWhere, and a base of "A = ?" gives "(A = ?) AND (...)". An update whose
    /// counter no longer equals the stored value matches no row.
    /// </summary>
    protected override string GetWhereClause()
    {
        string whereClause =  base.GetWhereClause();
        string tableWhere = "\"GuidKey\" = ? AND \"LastUpdateCounter\" = ?";
        if ((null == whereClause  ||  whereClause.Length == 0))
        {
            whereClause = tableWhere;
        }
        else
        {
            whereClause = string.Format("({0}) AND ({1})", whereClause, tableWhere);
        }
        return whereClause;
    }
    #endregion
}
