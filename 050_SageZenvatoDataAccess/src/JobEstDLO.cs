namespace Sage.Zenvato.DataAccess
{
  using DataTypes;
  using DataTypes.PropertyEnums;
  using Sage.DALRONO.RALNONO.Framework.Common;
  using Sage.DALRONO.RALNONO.Framework.DataAccess;
  using Sage.DALRONO.RALNONO.Framework.DataTypes;
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Text;
  using Enum = System.Enum;

  /// <summary>
  /// Provides methods to insert, modify, delete and retrieve objects of type JobEst.
  /// </summary>
  public class JobEstDLO : ZenvatoDLO
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="JobEstDLO"/> class.
    /// </summary>
    protected JobEstDLO()
    {
    }

    /// <summary>
    /// Returns the name of the table that is associated with this class.
    /// </summary>
    public override string TableName
    {
      get { return "JobEst"; }
    }

    /// <summary>
    /// Returns the name of the column that is used to track revisions of objects contained within this table.
    /// </summary>
    public override string RevisionColumnNames
    {
      get { return "LastUpdateCounter"; }
    }

    /// <summary>
    /// Creates a data transfer object (DHO).
    /// </summary>
    /// <returns>
    /// a new JobEstDHO instance
    /// </returns>
    public override EntityDHO CreateDHO()
    {
      return new JobEstDHO();
    }

    /// <summary>
    /// Given an enumerated property value, returns the corresponding column name.
    /// </summary>
    /// <param name="value">The enumerated property to convert to a column name.</param>
    /// <returns>
    /// a String object containing the name of the appropriate column.
    /// </returns>
    public override string ColumnNameFromEnum(Enum value)
    {
      string result = null;
      switch ((JobEstProperty)value)
      {
        case JobEstProperty.CostCodeId:
          {
            result = "CostCodeID";
            break;
          }

        case JobEstProperty.CostRecordNumber:
          {
            result = "CostRecordNumber";
            break;
          }

        case JobEstProperty.Estexpenses:
          {
            result = "EstExpenses";
            break;
          }

        case JobEstProperty.EstRevenue:
          {
            result = "EstRevenue";
            break;
          }

        case JobEstProperty.Guid:
          {
            result = "GUID";
            break;
          }

        case JobEstProperty.JobRecordNumber:
          {
            result = "JobRecordNumber";
            break;
          }

        case JobEstProperty.PhaseHasCostCodes:
          {
            result = "HasCostCodes";
            break;
          }

        case JobEstProperty.PhaseId:
          {
            result = "PhaseID";
            break;
          }

        case JobEstProperty.PhaseRecordNumber:
          {
            result = "PhaseRecordNumber";
            break;
          }

        case JobEstProperty.Revision:
          {
            result = "LastUpdateCounter";
            break;
          }

        case JobEstProperty.Units:
          {
            result = "Units";
            break;
          }

      }

      return result;
    }

    /// <summary>
    /// Given a string containing a property name, returns the corresponding column name.
    /// </summary>
    /// <param name="propertyName">The name of the property.</param>
    /// <returns>
    /// a String containing the appropriate column name.
    /// </returns>
    public override string ColumnNameFromProperty(string propertyName)
    {
      string result = null;
      switch (propertyName)
      {
        case "CostCodeId":
          {
            result = "CostCodeID";
            break;
          }

        case "CostRecordNumber":
          {
            result = "CostRecordNumber";
            break;
          }

        case "Estexpenses":
          {
            result = "EstExpenses";
            break;
          }

        case "EstRevenue":
          {
            result = "EstRevenue";
            break;
          }

        case "Guid":
          {
            result = "GUID";
            break;
          }

        case "JobRecordNumber":
          {
            result = "JobRecordNumber";
            break;
          }

        case "PhaseHasCostCodes":
          {
            result = "HasCostCodes";
            break;
          }

        case "PhaseId":
          {
            result = "PhaseID";
            break;
          }

        case "PhaseRecordNumber":
          {
            result = "PhaseRecordNumber";
            break;
          }

        case "Revision":
          {
            result = "LastUpdateCounter";
            break;
          }

        case "Units":
          {
            result = "Units";
            break;
          }

      }

      return result;
    }

    /// <summary>
    /// Appends a value parameter to a database command.
    /// </summary>
    /// <param name="command">The command to add the parameter to.</param>
    /// <param name="parameterName">Name of the parameter.</param>
    /// <param name="sortOrder">Where this parameter sorts within the where clause for the command. This parameter is generally used to provide the property member and sort order applicable to this parameter.</param>
    /// <param name="dho">The data transfer object that the value should come from.</param>
    /// <returns>
    /// the appended parameter.
    /// </returns>
    /// <exception cref="System.InvalidCastException">if the given property is not handled properly in this function, which will result in no parameter set on the cmd object.</exception>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
    {
      JobEstDHO jobEstDHO = (JobEstDHO)dho;
      IDbDataParameter parameter = command.CreateParameter();

      // The property that we are working with shows up in the PropertySortOrder object.
      switch ((JobEstProperty)sortOrder.Property)
      {
        case JobEstProperty.CostCodeId:
          {
            parameter.Value = jobEstDHO.CostCodeId;
            parameter.DbType = DbType.String;
            parameter.Size = 20;
            break;
          }

        case JobEstProperty.CostRecordNumber:
          {
            parameter.Value = jobEstDHO.CostRecordNumber;
            // Record numbers are stored unsigned in the table, so they are passed as UInt32.
            parameter.DbType = DbType.UInt32;
            break;
          }

        case JobEstProperty.Estexpenses:
          {
            parameter.Value = jobEstDHO.Estexpenses;
            parameter.DbType = DbType.Decimal;
            // Units, revenue and expenses share precision 39 and scale 19.
            parameter.Precision = 39;
            parameter.Scale = 19;
            break;
          }

        case JobEstProperty.EstRevenue:
          {
            parameter.Value = jobEstDHO.EstRevenue;
            parameter.DbType = DbType.Decimal;
            parameter.Precision = 39;
            parameter.Scale = 19;
            break;
          }

        case JobEstProperty.Guid:
          {
            parameter.Value = jobEstDHO.Guid.ToByteArray();
            // The GUID is sent as a 16-byte value.
            parameter.DbType = DbType.Binary;
            parameter.Size = 16;
            break;
          }

        case JobEstProperty.JobRecordNumber:
          {
            parameter.Value = jobEstDHO.JobRecordNumber;
            parameter.DbType = DbType.UInt32;
            break;
          }

        case JobEstProperty.PhaseHasCostCodes:
          {
            parameter.Value = jobEstDHO.PhaseHasCostCodes;
            // The phase flag is passed as a single byte, the same width GetBooleanByte reads.
            parameter.DbType = DbType.Byte;
            break;
          }

        case JobEstProperty.PhaseId:
          {
            parameter.Value = jobEstDHO.PhaseId;
            parameter.DbType = DbType.String;
            parameter.Size = 20;
            break;
          }

        case JobEstProperty.PhaseRecordNumber:
          {
            parameter.Value = jobEstDHO.PhaseRecordNumber;
            parameter.DbType = DbType.UInt32;
            break;
          }

        case JobEstProperty.Revision:
          {
            parameter.Value = jobEstDHO.Revision;
            parameter.DbType = DbType.UInt32;
            break;
          }

        case JobEstProperty.Units:
          {
            parameter.Value = jobEstDHO.Units;
            parameter.DbType = DbType.Decimal;
            parameter.Precision = 39;
            parameter.Scale = 19;
            break;
          }

        // Properties not listed here have no parameter mapping and stop the command build.
        default:
            throw new InvalidCastException("Unknown property given.");
      }

      parameter.ParameterName = parameterName;
      command.Parameters.Add(parameter);

      return parameter;
    }

    /// <summary>
    /// Looks up the key column names for a key type.
    /// </summary>
    /// <param name="key">The key info type.</param>
    /// <returns>the names of the columns that make up the key.</returns>
    protected override string[] LookupKeyColumnNames(KeyInfoBase key)
    {
      string[] columnNames = null;

      // first figure out the key type.
      if (key is KeyInfo<int, int, int>)
      {
        // This column order must match the positional reads in GetKeyFromReader.
        columnNames = new string[] { "JobRecordNumber", "PhaseRecordNumber", "CostRecordNumber" };
      }
      else if (key is KeyInfo<Guid>)
      {
        columnNames = new string[] { "GUID" };
      }
      else
      {
        Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for JobEst");
        throw new ArgumentException("Unknown key type", "key");
      }

      return columnNames;
    }

    /// <summary>
    /// Reads a key from a reader.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="keyInfoType">The key info type.</param>
    /// <returns>the key read from the reader.</returns>
    protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
    {
      KeyInfoBase result = null;

      // first figure out the key type.
      if (keyInfoType is KeyInfo<int, int, int>)
      {
        // The key columns are read by position in the order LookupKeyColumnNames lists them: job,
        // phase, cost. The unsigned values are cast to int.
        int jobRecordNumber = (int)GetUInt32(reader, 0);
        int phaseRecordNumber = (int)GetUInt32(reader, 1);
        int costRecordNumber = (int)GetUInt32(reader, 2);
        result = new KeyInfo<int, int, int>(jobRecordNumber, phaseRecordNumber, costRecordNumber);
      }
      else
      {
        result = base.GetKeyFromReader(reader, keyInfoType);
      }

      return result;
    }

    /// <summary>
    /// Fills a DHO with the data from a record based on the group number.
    /// </summary>
    /// <param name="groupNumber">The group number that was used to build the outgoing record.</param>
    /// <param name="record">The current record being handled.</param>
    /// <param name="baseDHO">The DHO to fill in.</param>
    /// <param name="currentColumn">The current column number.</param>
    /// <exception cref="System.ApplicationException">An exception will be thrown not only if an unsupported group is passed but also if the record does not agree with the expected columns specified by the group number.</exception>
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
    {
      // The base class reads its own columns first and advances currentColumn past them; the reads
      // below start where it stopped.
      base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
      JobEstDHO jobEstDHO = (JobEstDHO)baseDHO;
      switch (groupNumber)
      {
        case 0:
          {
            // Columns are read strictly by position, so this order must match the field list built
            // in SelectFieldsForGroup for group 0, after any columns the base class read first.
            jobEstDHO.CostCodeId = GetString(record, currentColumn++);
            jobEstDHO.CostRecordNumber = (int)GetUInt32(record, currentColumn++);
            jobEstDHO.Estexpenses = GetDecimal(record, currentColumn++);
            jobEstDHO.EstRevenue = GetDecimal(record, currentColumn++);
            jobEstDHO.Guid = GetGuid(record, currentColumn++);
            jobEstDHO.JobRecordNumber = (int)GetUInt32(record, currentColumn++);
            jobEstDHO.PhaseHasCostCodes = GetBooleanByte(record, currentColumn++);
            jobEstDHO.PhaseId = GetString(record, currentColumn++);
            jobEstDHO.PhaseRecordNumber = (int)GetUInt32(record, currentColumn++);
            // The revision is read into MyRevision rather than a setter, so it must stay in the
            // same column slot as LastUpdateCounter in the select list; the insert and update
            // paths add one to this value.
            jobEstDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
            jobEstDHO.Units = GetDecimal(record, currentColumn++);
            // Marks the freshly read object as matching the database, so filling it does not count
            // as a user change.
            jobEstDHO.IsUnchanged = true;
            break;
          }

        default:
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }
    }

    #region SQL Generation

    /// <summary>
    /// Determines the fields to include based on the group number.
    /// </summary>
    /// <param name="groupNumber">The group number.</param>
    /// <returns>
    /// the list of fields to include in the 'select' statement.
    /// </returns>
    /// <exception cref="System.ApplicationException">if an unsupported group is passed.</exception>
    protected override string SelectFieldsForGroup(int groupNumber)
    {
      string fieldList = base.SelectFieldsForGroup(groupNumber);
      if (fieldList != null && fieldList.Length > 0)
      {
        fieldList += ", ";
      }

      switch (groupNumber)
      {
        case 0:
          {
            // The order here is the order FillDHOFromReader reads by index. CostCodeID and the
            // phase columns come from the left-joined tables, so they can be null when no matching
            // cost code or phase row exists.
            fieldList += "\"CC\".\"CostCodeID\", " +
                         "\"Est\".\"CostRecordNumber\", " +
                         "\"Est\".\"EstExpenses\", " +
                         "\"Est\".\"EstRevenue\", " +
                         "\"Est\".\"GUID\", " +
                         "\"Est\".\"JobRecordNumber\", " +
                         "\"P\".\"HasCostCodes\", " +
                         "\"P\".\"PhaseID\", " +
                         "\"Est\".\"PhaseRecordNumber\", " +
                         "\"Est\".\"LastUpdateCounter\", " +
                         "\"Est\".\"Units\"";
            break;
          }

        default:
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }

      return fieldList;
    }

    /// <summary>
    /// Returns the join clause for the group.
    /// </summary>
    /// <param name="groupNumber">The group number.</param>
    /// <returns>
    /// Join clause part of querry
    /// </returns>
    /// <exception cref="System.ApplicationException">if an unsupported group is passed.</exception>
    protected override string JoinClauseForGroup(int groupNumber)
    {
      string joinClause = base.JoinClauseForGroup(groupNumber);
      switch (groupNumber)
      {
        case 0:
          {
            // Aliases the estimate table as "Est", which the select list and joins rely on. LEFT
            // JOIN keeps estimates that have no cost code or phase row.
            joinClause += " \"Est\"\r\n" +
                               "                               LEFT JOIN \"CostCode\" \"CC\" ON \"Est\".\"CostRecordNumber\" = \"CC\".\"CostRecordNumber\"\r\n" +
                               "                               LEFT JOIN \"Phase\" \"P\" ON \"Est\".\"PhaseRecordNumber\" = \"P\".\"PhaseRecordNumber\"";
            break;
          }

        default:
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }

      return joinClause;
    }

    /// <summary>
    /// Adds the insert command parameters for DHO.
    /// </summary>
    /// <param name="baseDHO">The DHO to get the parameters from.</param>
    /// <param name="command">The insert command.</param>
    /// <param name="dbOperation">The db operation context.</param>
    /// <param name="isReusingCmd">Whether implementations are allowed to return pre-existing copies of parameters within the commaind</param>
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter parameter;
      JobEstDHO jobEstDHO = (JobEstDHO)baseDHO;

      parameter = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.UInt32, (uint)jobEstDHO.JobRecordNumber);

      parameter = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.UInt32, (uint)jobEstDHO.PhaseRecordNumber);

      parameter = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.UInt32, (uint)jobEstDHO.CostRecordNumber);

      parameter = AddGuidParameter(command, isReusingCmd, ":GUID", jobEstDHO.Guid);

      parameter = AddParameter(command, isReusingCmd, ":Units", DbType.Decimal, jobEstDHO.Units);
      parameter.Precision = 39;
      parameter.Scale = 19;

      parameter = AddParameter(command, isReusingCmd, ":EstRevenue", DbType.Decimal, jobEstDHO.EstRevenue);
      parameter.Precision = 39;
      parameter.Scale = 19;

      parameter = AddParameter(command, isReusingCmd, ":EstExpenses", DbType.Decimal, jobEstDHO.Estexpenses);
      parameter.Precision = 39;
      parameter.Scale = 19;

      // A new row is stored with the in-memory revision plus one, for example revision 0 becomes a
      // LastUpdateCounter of 1.
      parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, jobEstDHO.MyRevision.RevisionNumber + 1u);
    }

    /// <summary>
    /// Adds the update command parameters for DHO.
    /// </summary>
    /// <param name="groupNumber">The group number.</param>
    /// <param name="baseDHO">The entity to get the parameters from.</param>
    /// <param name="command">The update command.</param>
    /// <param name="dbOperation">The db operation context.</param>
    /// <param name="isReusingCmd">Whether implementations are allowed to return pre-existing copies of parameters within the commaind</param>
    /// <exception cref="System.ApplicationException">if an unsupported group is passed.</exception>
    protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter parameter;
      JobEstDHO jobEstDHO = (JobEstDHO)baseDHO;

      switch (groupNumber)
      {
        case 0:
          {
            parameter = AddParameter(command, isReusingCmd, ":JobRecordNumber", DbType.UInt32, (uint)jobEstDHO.JobRecordNumber);

            parameter = AddParameter(command, isReusingCmd, ":PhaseRecordNumber", DbType.UInt32, (uint)jobEstDHO.PhaseRecordNumber);

            parameter = AddParameter(command, isReusingCmd, ":CostRecordNumber", DbType.UInt32, (uint)jobEstDHO.CostRecordNumber);

            parameter = AddGuidParameter(command, isReusingCmd, ":GUID", jobEstDHO.Guid);

            parameter = AddParameter(command, isReusingCmd, ":Units", DbType.Decimal, jobEstDHO.Units);
            parameter.Precision = 39;
            parameter.Scale = 19;

            parameter = AddParameter(command, isReusingCmd, ":EstRevenue", DbType.Decimal, jobEstDHO.EstRevenue);
            parameter.Precision = 39;
            parameter.Scale = 19;

            parameter = AddParameter(command, isReusingCmd, ":EstExpenses", DbType.Decimal, jobEstDHO.Estexpenses);
            parameter.Precision = 39;
            parameter.Scale = 19;

            // The raw revision is passed here because the SET clause adds one in SQL
            // ("LastUpdateCounter" = ?+1), so revision 4 is written as 5.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, jobEstDHO.MyRevision.RevisionNumber);

            break;
          }

        default:
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }
    }

    /// <summary>
    /// Adds the update command's where clause parameters for DHO.
    /// </summary>
    /// <param name="groupNumber">The group number.</param>
    /// <param name="baseDHO">The entity to get the parameters from.</param>
    /// <param name="command">The update command.</param>
    /// <param name="dbOperation">The DB Operation.</param>
    /// <param name="isReusingCmd">Whether implementations are allowed to return pre-existing copies of parameters within the commaind</param>
    /// <exception cref="System.ApplicationException">if an unsupported group is passed.</exception>
    protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter parameter;
      JobEstDHO jobEstDHO = (JobEstDHO)baseDHO;
      // These where parameters follow the SET parameters because positional placeholders bind in
      // the order they were added.
      parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", jobEstDHO.Guid);

      // groups beyond the first expect the revision number to have been incremented already.
      uint lastUpdateCounterValue = jobEstDHO.MyRevision.RevisionNumber;
      if (0 < groupNumber)
      {
        ++lastUpdateCounterValue;
      }

      AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, lastUpdateCounterValue);

    }

    /// <summary>
    /// Gets the list of columns to include in the 'set' part of the 'update' statement.
    /// </summary>
    /// <param name="groupNumber">The group number.</param>
    /// <returns>
    /// a String.
    /// </returns>
    /// <exception cref="System.ApplicationException">if an unsupported group is passed.</exception>
    protected override string GetUpdateColumnsForGroup(int groupNumber)
    {
      string columnNames = base.GetUpdateColumnsForGroup(groupNumber);
      if (columnNames != null && columnNames.Length > 0)
      {
        columnNames += ", ";
      }

      switch (groupNumber)
      {
        case 0:
          {
            // The placeholders are positional, so this order must match the parameter order in
            // AddUpdateCommandParametersForDHO. HasCostCodes, PhaseID and CostCodeID are absent
            // because they come from joined tables.
            columnNames += "\"JobRecordNumber\" = ?, " +
                           "\"PhaseRecordNumber\" = ?, " +
                           "\"CostRecordNumber\" = ?, " +
                           "\"GUID\" = ?, " +
                           "\"Units\" = ?, " +
                           "\"EstRevenue\" = ?, " +
                           "\"EstExpenses\" = ?, " +
                           "\"LastUpdateCounter\" = ?+1";
            break;
          }

        default:
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }

      return columnNames;
    }

    /// <summary>
    /// Returns the proper 'where' clause to use when restoring from the database.
    /// </summary>
    /// <returns>
    /// a String.
    /// </returns>
    protected override string GetWhereClause()
    {
      string baseClause = base.GetWhereClause();
      // The GUID picks the row and the counter must still equal the value that was read, so an
      // update fails to match if the row changed in the meantime.
      string whereClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
      if (string.IsNullOrEmpty(baseClause))
      {
        baseClause = whereClause;
      }
      else
      {
        // Parenthesizing both parts keeps an OR inside the base clause from binding across the
        // added conditions.
        baseClause = string.Format("({0}) AND ({1})", baseClause, whereClause);
      }

      return baseClause;
    }
    #endregion

    #region Database Manipulation

    /// <summary>
    /// Allows the DLO's to resolve any parent relationships that are database specific, such as autoincrements.
    /// </summary>
    /// <param name="parent">The parent.</param>
    /// <param name="child">The child.</param>
    public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
    {
      JobEstDHO childDHO = (JobEstDHO)child;

      if (parent is JobDHO)
      {
        JobDHO parentDHO = parent as JobDHO;
        // An estimate created under a job takes the job's record number, which may only be known
        // after the job has been saved.
        childDHO.JobRecordNumber = parentDHO.RecordNumber;
      }
      else
      {
        base.ResolveParentRelationships(parent, child);
      }
    }

    /// <summary>
    /// Applies the list of parent keys to the delete command filters and creates a list of keys to serve as this object's delete command filters.
    /// </summary>
    /// <param name="parentDLOType">The parent table type this DLO references for filtering info.</param>
    /// <param name="parentKeys">The list of parent keys extracted from the parent table, which this DLO will use to extract the filters to use in the delete command for this DLO.</param>
    /// <param name="dbOperation">The db operation context to execute commands in.</param>
    /// <returns>
    /// int containing the number of rows deleted.
    /// </returns>
    /// <exception cref="System.InvalidOperationException">this DLO does not recognize the given parent's type.</exception>
    public override int DeleteForParents(System.Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      int deletedCount = 0;
      // An empty key list deletes nothing and returns 0 without checking the parent type.
      if (parentKeys.Count > 0)
      {
        // Subclasses of JobDLO are accepted as job parents too.
        if (parentDLOType == typeof(Sage.Zenvato.DataAccess.JobDLO) || parentDLOType.IsSubclassOf(typeof(Sage.Zenvato.DataAccess.JobDLO)))
        {
          deletedCount = DeleteForJobParents(parentKeys, dbOperation);
        }
        else
        {
          throw new InvalidOperationException("Trying to delete jobEsts for unknown parent type.");
        }
      }

      return deletedCount;
    }

    /// <summary>
    /// Order matters in this function until and unless the children are filtered by primary key information rather than spanning the entire table.
    /// If the children are not filtered by primary key information the direct parents of the objects deleted must be cleaned up only on the final pass
    /// as those scoped, filtered children that master object deleters must handle.
    /// </summary>
    /// <param name="parentKeys">The parent keys.</param>
    /// <param name="dbOperation">The db operation context to use to execute the delete command.</param>
    /// <returns>
    /// int containing the number of records deleted.
    /// </returns>
    protected int DeleteForJobParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      Log.Debug(LogFile.LogCategory.DataAccess, "Deleting jobEsts for Job parents");

      // needed for child deletions.
      List<KeyInfoBase> keysOfObjectsDeleted = new List<KeyInfoBase>();

      int rowsDeleted = 0;
      using (IDbCommand command = dbOperation.CreateCommand())
      {
        command.CommandType = CommandType.Text;

        // we need to build up the where clause and insert the keys in as parameters
        StringBuilder whereText = new StringBuilder();
        for (int i = 0; i < parentKeys.Count; ++i)
        {
          // Each job parent key is expected to be a single int record number; any other key type
          // throws here.
          KeyInfo<int> typedKey = (KeyInfo<int>)parentKeys[i];

          if (i != 0)
          {
            // Builds "JobRecordNumber=? OR (JobRecordNumber=?) OR ...", with one positional
            // parameter per job key in list order.
            whereText.Append(" OR (");
          }

          string parameter = string.Format(":wh{0}", i.ToString());
          whereText.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("JobRecordNumber"));

          AddParameter(command, false, parameter, DbType.UInt32, (uint)typedKey.Key);

          if (i != 0)
          {
            whereText.Append(")");
          }
        }

        // get list of applicable keys.
        command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereText);
        using (IDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            KeyInfoBase currentKey = GetKeyFromReader(reader);

            // add it to the list of keys to delete.
            keysOfObjectsDeleted.Add(currentKey);
          }
        }

        // handle children of these objects.
        rowsDeleted = DeleteChildrenOf(keysOfObjectsDeleted, dbOperation);

        // delete all objects found.
        command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereText);

        Log.DebugFormat(LogFile.LogCategory.SqlCommands, "Deleting jobEsts: {0}", Helpers.DumpCommandAndParameters(command));

        int lastDelete = command.ExecuteNonQuery();
        // A changeset is captured only when rows were actually removed and a recorder is
        // configured.
        if (lastDelete > 0 && DbInstances.ChangesetRecorder != null)
        {
          DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
        }

        rowsDeleted += lastDelete;
      }

      Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} jobEsts.", rowsDeleted.ToString());

      return rowsDeleted;
    }
    #endregion Database Manipulation

    /// <summary>
    /// Gets the singleton instance of this DLO.
    /// </summary>
    public static JobEstDLO Instance
    {
      get
      {
        // Double-checked lock. s_DLO is volatile, so other threads never see a partly built
        // instance.
        if (s_DLO == null)
        {
          lock (s_syncRoot)
          {
            if (s_DLO == null)
            {
              s_DLO = new JobEstDLO();
            }
          }
        }

        return s_DLO;
      }
    }

    /// <summary>
    /// Appends the where clause onto the given query command.
    /// </summary>
    /// <param name="command">The command to build a ";where" component for.</param>
    /// <param name="whereText">The where text.</param>
    /// <param name="filter">The sort order, which defines how the rows will be sorted and limits the properties involved in the ";where" component.</param>
    /// <param name="dho">The DHO which holds the limit values to use with the "where" clause.</param>
    /// <param name="isForEnumerator">Whether this is for an enumerator. The DLO may use this to define where/order by clauses properly.</param>
    /// <param name="isMovingForward">Whether we are moving forward. The DLO may use this to define where/order by clauses properly.</param>
    /// <exception cref="System.ArgumentException">thrown if one of the properties this enumerator is sorted by has not been loaded..</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">thrown if the sort order contains an item that the DLO does not support.</exception>
    public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, Sage.DALRONO.RALNONO.Framework.Common.EntitySortOrder filter, EntityDHO dho, bool isForEnumerator, bool isMovingForward)
    {
      base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
    }

    #region Fields
    /// <summary>
    /// The singleton instance of this DLO.
    /// </summary>
    static private volatile JobEstDLO s_DLO;

    /// <summary>
    /// The sync root.
    /// </summary>
    static private Object s_syncRoot = new Object();
    #endregion Fields
  }
}
