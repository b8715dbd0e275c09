using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// Data Layer Object for the EarnSummWage table
  /// </summary>
  /// <remarks>
  /// This class has all of the logic for CRUD (Create, Read, Update, Delete) operations on the EarnSummWage table.
  /// It provides methods to retrieve objects of type <see cref="EarnSummWageDHO"/> from the rows of the EarnSummWage table.
  /// It also provides methods to save changes to objects of type EarnSummWageDHO to the EarnSummWage table.
  /// </remarks>
  public class EarnSummWageDLO : ZenvatoDLO
  {
    /// <summary>
    /// Makes sure this DLO is a singleton
    /// </summary>
    protected EarnSummWageDLO(){ }

    /// <summary>
    /// The VNE Name of the table associated with this DLO
    /// </summary>
    public override string TableName { get { return "EarnSummWage"; } }

    /// <summary>
    /// key is EarningSummaryGUID, RateNumber
    /// </summary >
    public override string PrimaryKeyColumnNames { get { return "\"EarningSummaryGUID\", \"RateNumber\""; } }
    /// <summary>
    /// The revision column is what the update WHERE clause checks to catch concurrent edits. It is
    /// bumped on every insert and update.
    /// </summary>
    public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

    #region Class Properties

    /// <summary>
    /// Only instance of this DLO class
    /// </summary>
    private static volatile EarnSummWageDLO s_DLO = null;
    /// <summary>
    /// This is the lock object for creating the singleton. Only the first creation takes the lock.
    /// </summary>
    private static object s_syncRoot = new Object();

    /// <summary>
    /// The <see cref="ZenvatoDLO"/> loader implementation for the EarnSummWage table.
    /// </summary>
    /// <value>A DLO implementation for the EarnSummWage Data Layer Object (<see cref="EarnSummWageDLO"/> class).</value>
    /// <remarks>
    /// This property is the access point to the DLO system is using generic data access.
    /// This property ensures that the DLO is instantiated once and only once in a potential multi-threaded environment.
    /// </remarks>
    public static EarnSummWageDLO Instance
    {
      get
      {
        // This is double-checked locking. The outer check skips the lock once the instance exists.
        // The field is volatile so other threads never see a partly built instance.
        if (s_DLO == null)
        {
          lock (s_syncRoot)
          {
            // This second check is needed because another thread may have created the instance
            // while this one waited for the lock.
            if (s_DLO == null)
              s_DLO = new EarnSummWageDLO();
          }
        }
        return s_DLO;
      }
    }
    #endregion Class Properties

    #region Reflection Methods

    /// <summary>
    /// Creates and returns a new instance of <see cref="EarnSummWageDHO"/> typed DHO object (never <b>null</b>)
    /// </summary>
    /// <returns>An <see cref="EntityDHO"/> typed DHO object of type <see cref="EarnSummWageDHO"/></returns>
    /// <remarks>You shouldn't be using this method directly.</remarks>
    public override EntityDHO CreateDHO()
    {
      return new EarnSummWageDHO();
    }

    /// <summary>
    /// Get the <see cref="KeyInfoBase"/> object for the row in the provided <see cref="IDataRecord"/>.
    /// </summary>
    /// <param name="reader">The <see cref="IDataRecord"/> of the EarnSummWage row for which to get an object with the key.</param>
    /// <returns>A new object of one of these types:
    /// <list type="bullet">
    /// <item><description><see cref="KeyInfo{T, V}">KeyInfo&lt;EarnSummWage&gt;</see></description></item>
    /// </list>.
    /// </returns>
    /// <remarks>You shouldn't be using this method directly.</remarks>
    public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
    {
      // The ordinals rely on the key columns coming first, in PrimaryKeyColumnNames order: the
      // summary Guid at 0 and the rate number at 1.
      Guid id1 = EarnSummWageDLO.GetGuid(reader, 0);
      int id2 = EarnSummWageDLO.GetInt32(reader, 1);
      return new KeyInfo<Guid, int>(id1, id2);
    }

    /// <summary>
    /// Returns the name of the EarnSummWage column that corresponds to the passed in property name of the DHO.
    /// </summary>
    /// <param name="value">The <see cref="EarnSummWageProperty"/> value to lookup the column name for.</param>
    /// <returns>The name of the column related to the property as a <see cref="string"/> instance.</returns>
    /// <remarks>You shouldn't be using this method directly.</remarks>
    public override string ColumnNameFromEnum(Enum value)
    {
      string columnName = null;

      // Any property not listed leaves the result null, so callers get null rather than an
      // exception.
      switch ((EarnSummWageProperty)value)
      {
        case EarnSummWageProperty.Revision:
          columnName = "LastUpdateCounter";
          break;
        case EarnSummWageProperty.EarningSummaryGUID:
          columnName = "EarningSummaryGUID";
          break;
        case EarnSummWageProperty.RateNumber:
          columnName = "RateNumber";
          break;
        case EarnSummWageProperty.Hours:
          columnName = "Hours";
          break;
        case EarnSummWageProperty.Pay:
          columnName = "Pay";
          break;
      }

      return columnName;
    }

    /// <summary>
    /// This is the same mapping as ColumnNameFromEnum, keyed by property name. Both must be kept in
    /// step. An unknown name returns null.
    /// </summary>
    public override string ColumnNameFromProperty(string propertyName)
    {
      string columnName = null;

      switch (propertyName)
      {
        case "Revision":
          columnName = "LastUpdateCounter";
          break;
        case "EarningSummaryGUID":
          columnName = "EarningSummaryGUID";
          break;
        case "RateNumber":
          columnName = "RateNumber";
          break;
        case "Hours":
          columnName = "Hours";
          break;
        case "Pay":
          columnName = "Pay";
          break;
      }

      return columnName;
    }

    /// <summary>
    /// Append Parameter for the given property value to the end of the provided command
    /// </summary>
    /// <param name="command">The command to add the parameter to</param>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="sortOrder">The Type and Direction of the parameter to bind to the command </param>
    /// <param name="dho">The <see cref="EntityDHO"/> containing the values of the the parameter to add.</param>
    /// <returns>The <see cref="IDbDataParameter"/> of the Parameter that was created</returns>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
                                                           PropertySortOrder sortOrder, EntityDHO dho)
    {
      // The cast throws InvalidCastException if a DHO of another type is passed.
      EarnSummWageDHO objInstance = (EarnSummWageDHO)dho;
      IDbDataParameter pInfoParameter = command.CreateParameter();
      switch ((EarnSummWageProperty)sortOrder.Property)
      {
        case EarnSummWageProperty.Revision:
          pInfoParameter.Value = objInstance.Revision;
          pInfoParameter.DbType = DbType.Int32;
          break;
        case EarnSummWageProperty.EarningSummaryGUID:
          pInfoParameter.Value = objInstance.EarningSummaryGUID.ToByteArray();
          // The Guid is bound as a 16-byte value, the width of a Guid.
          pInfoParameter.DbType = DbType.Binary;
          pInfoParameter.Size = 16;
          break;
        case EarnSummWageProperty.RateNumber:
          pInfoParameter.Value = objInstance.RateNumber;
          pInfoParameter.DbType = DbType.Int32;
          break;
        case EarnSummWageProperty.Hours:
          pInfoParameter.Value = objInstance.Hours;
          pInfoParameter.DbType = DbType.Decimal;
          // Precision 39 with scale 19 leaves 20 digits before the point and 19 after. The insert
          // and update paths use the same values.
          pInfoParameter.Precision= 39;
          pInfoParameter.Scale = 19;
          break;
        case EarnSummWageProperty.Pay:
          pInfoParameter.Value = objInstance.Pay;
          pInfoParameter.DbType = DbType.Decimal;
          pInfoParameter.Precision= 39;
          pInfoParameter.Scale = 19;
          break;
       // Properties without a case throw here, unlike the column-name lookups, which return null.
       default:
          throw new InvalidCastException("Unknown property given.");
      }

      pInfoParameter.ParameterName = parameterName;
      command.Parameters.Add(pInfoParameter);
      return pInfoParameter;
    }

    /// <summary>
    /// Get the primary key column names for the provided instance.
    /// </summary>
    /// <remarks>
    /// You shouldn't be using this method directly.
    /// </remarks>
    protected override string[] LookupKeyColumnNames(KeyInfoBase key)
    {
      string[] columnNames = null;

      // Only the composite key of summary Guid and rate number is accepted. Any other key shape is
      // logged and rejected.
      if (key is KeyInfo<Guid, int>)
      {
        columnNames = new string[] { "EarningSummaryGUID", "RateNumber" };
      }
      else
      {
        Log.Error(LogFile.LogCategory.Database, "Bad key type given for EarnSummWage");
        throw new ArgumentException("Unknown key type", "key");
      }

      return columnNames;
    }

    /// <summary>
    /// Get the key values from the provided reader.
    /// </summary>
    protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
    {
      KeyInfoBase key = null;
      // Other key shapes are passed to the base class to read.
      if (keyInfoType is KeyInfo<Guid, int>)
      {
        Guid id1 = EarnSummWageDLO.GetGuid(reader, 0);
        int id2 = EarnSummWageDLO.GetInt32(reader, 1);
        key = new KeyInfo<Guid, int>(id1, id2);
      }
      else
      {
        key = base.GetKeyFromReader(reader, keyInfoType);
      }
      return key;
    }

   /// <summary>
    /// Fill a DHO in the provided Array with the appropriate columns from the passed in <see cref="IDataRecord"/>
    /// </summary>
    /// <param name="groupNumber">Number of the group being filled in</param>
    /// <param name="record">The record to use to fill values in the instance.</param>
    /// <param name="baseDHO">Where to put the data</param>
    /// <param name="currentColumn">A reference to a value of the index of the IDataRecord column for the current row.</param>
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
    {
      // The base class reads its own columns first and advances currentColumn. The reads below
      // must follow the exact column order built in SelectFieldsForGroup.
      base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
      EarnSummWageDHO dho = (EarnSummWageDHO)baseDHO;
      if (groupNumber == 0)
      {
        // The counter is stored as a signed int and held as uint in the revision.
        dho.MyRevision.RevisionNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
        dho.EarningSummaryGUID = EntityDLO.GetGuid(record, currentColumn++);
        dho.RateNumber = EntityDLO.GetInt32(record, currentColumn++);
        dho.Hours = EntityDLO.GetDecimal(record, currentColumn++);
        dho.Pay = EntityDLO.GetDecimal(record, currentColumn++);
        // This is set last so the values assigned above do not leave the DHO marked as changed
        // after a load.
        dho.IsUnchanged = true;
      }
      else
      {
        // Only group 0 exists for this table. Any other group fails in every override.
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
                                                     GetType().Name));
      }
    }
    /// <summary>
    /// Add appropriate fields into select statement
    /// </summary>
    /// <param name="groupNumber">Group Number to return the TableList for</param>
    /// <returns>String of fields from the database</returns>
    protected override string SelectFieldsForGroup(int groupNumber)
    {
      string squery = base.SelectFieldsForGroup(groupNumber);
      // A comma is added only when the base class returned columns, so the list never starts with
      // a stray separator.
      if (squery != null && squery.Length > 0)
      {
        squery = squery + ", ";
      }
      if (groupNumber == 0)
      {
        // The column order here is the read order in FillDHOFromReader. Changing one means
        // changing the other.
        squery = squery +
                 @"""LastUpdateCounter"", ""EarningSummaryGUID"", ""RateNumber"", ""Hours"", ""Pay""";
      }
      else
      {
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(),
                                                     GetType().Name));
      }
      return squery;
    }

    /// <summary>
    /// Add command parameters used for the INSERT based on the group and given dho.
    /// </summary>
    /// <param name="baseDHO">DHO with the data to insert</param>
    /// <param name="command">Command to add parameters to</param>
    /// <param name="dbOperation">Context of operation in which to run this operation</param>
    /// <param name="isReusingCmd">Whether this instance has been used before or not</param>
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter param;
      EarnSummWageDHO dho = (EarnSummWageDHO)baseDHO;
      // A new row is written with revision + 1. For example, a fresh DHO at revision 0 is stored
      // with LastUpdateCounter 1.
      param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, ((int)dho.MyRevision.RevisionNumber + 1));
      param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":EarningSummaryGUID", dho.EarningSummaryGUID);
      param = EntityDLO.AddParameter(command, isReusingCmd, ":RateNumber", DbType.Int32, dho.RateNumber);
      param = EntityDLO.AddParameter(command, isReusingCmd, ":Hours", DbType.Decimal, dho.Hours); 
      param.Precision= 39;
      param.Scale = 19;
      param = EntityDLO.AddParameter(command, isReusingCmd, ":Pay", DbType.Decimal, dho.Pay); 
      param.Precision= 39;
      param.Scale = 19;
    }

    /// <summary>
    /// Add command parameters used for the UPDATE based on the group and ADO.
    /// </summary>
    /// <param name="groupNumber">Number of the group being affected</param>
    /// <param name="baseDHO">DHO with the data to update</param>
    /// <param name="command">Command to add parameters to</param>
    /// <param name="dbOperation">Context of operation in which to run this operation</param>
    /// <param name="isReusingCmd">Whether this instance has been used before or not</param>
    protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
      DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter param;
      EarnSummWageDHO dho = (EarnSummWageDHO)baseDHO;
      if (groupNumber == 0)
      {
        // The current revision is bound here, and the SQL "?+1" in GetUpdateColumnsForGroup does
        // the increment. For example, 4 is bound and the row gets 5.
        param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)dho.MyRevision.RevisionNumber);
        // Placeholders are positional, so parameters must be added in the order of the SET list:
        // counter, Guid, rate number, hours, pay.
        param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":EarningSummaryGUID", dho.EarningSummaryGUID);
        param = EntityDLO.AddParameter(command, isReusingCmd, ":RateNumber", DbType.Int32, dho.RateNumber);
        param = EntityDLO.AddParameter(command, isReusingCmd, ":Hours", DbType.Decimal, dho.Hours);
        param.Precision= 39;
        param.Scale = 19;
        param = EntityDLO.AddParameter(command, isReusingCmd, ":Pay", DbType.Decimal, dho.Pay);
        param.Precision= 39;
        param.Scale = 19;
      }
      else
      {
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }
    }
    /// <summary>
    /// Add command parameters used for the UPDATE-WHERE based on the group and ADO.
    /// </summary>
    /// <param name="groupNumber">Number of the group being affected</param>
    /// <param name="baseDHO">DHO with the data to update</param>
    /// <param name="command">Command to add parameters to</param>
    /// <param name="dbOperation">Context of operation in which to run this operation</param>
    /// <param name="isReusingCmd">Whether this instance has been used before or not</param>
    protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter param;
      EarnSummWageDHO dho = (EarnSummWageDHO)baseDHO;
      // These bind to the WHERE clause from GetWhereClause in its order: Guid, rate number,
      // counter.
      param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhEarningSummaryGUID", dho.EarningSummaryGUID);
      param = EntityDLO.AddParameter(command, isReusingCmd, ":WhRateNumber", DbType.Int32, dho.RateNumber);
      // For group 0 the row must still hold the loaded revision. For higher groups the expected
      // counter is one more. For example, a DHO at revision 5 matches 5 for group 0 and 6 for
      // group 1.
      uint rev = dho.MyRevision.RevisionNumber;
      if (0 < groupNumber)
        rev += 1;
      param = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, rev);
    }
    /// <summary>
    /// Add update columns used for the UPDATE based on the group and ADO.
    /// </summary>
    /// <param name="groupNumber">Group Number</param>
    /// <returns>Returns the update colums for a given group.</returns>
    protected override string GetUpdateColumnsForGroup(int groupNumber)
    {
      string squery = base.GetUpdateColumnsForGroup(groupNumber);
      if (squery != null && squery.Length > 0)
      {
        squery = squery + ", ";
      }
      if (groupNumber == 0)
      {
        // LastUpdateCounter is set to its bound value plus one in SQL, so the stored counter
        // always advances on update.
        squery = squery + @"""LastUpdateCounter"" = ?+1, ""EarningSummaryGUID"" = ?, ""RateNumber"" = ?, ""Hours"" = ?, ""Pay"" = ?";
      }
      else
      {
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
      }
      return squery;
    }


    /// <summary>
    /// Gets a where clause to use for the Update.
    /// </summary>
    /// <remarks>You shouldn't be using this method directly.</remarks>
    /// <returns>A <see cref="string"/> instance with the where clause for an UPDATE statement for the table by default.</returns>
    protected override string GetWhereClause()
    {
      string squery = base.GetWhereClause();
     // If the counter no longer matches because another writer updated the row, the UPDATE touches
     // no rows.
     string concurrent = @"""EarningSummaryGUID"" = ? AND ""RateNumber"" = ? AND ""LastUpdateCounter"" = ?";
     if (squery == null || squery.Length == 0)
     {
       squery = concurrent;
     }
     else
     {
       // Both conditions are wrapped in parentheses so an OR inside the base clause cannot loosen
       // the key and revision match.
       squery = string.Format("({0}) AND ({1})", squery, concurrent);
     }
     return squery;
    }

    public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
    {
      EarnSummWageDHO currentDho = (EarnSummWageDHO)child;
      // The child takes the parent's Guid so its foreign key matches the parent it is saved under.
      if (parent is EarningSummaryDHO)
      {
        EarningSummaryDHO currentParent = parent as EarningSummaryDHO;
        currentDho.EarningSummaryGUID = currentParent.EarningSummaryGUID;
      }
      else
      {
        base.ResolveParentRelationships(parent, child);
      }
    }

    public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      int rows = 0;
      // An empty key list runs no SQL and returns 0.
      if (parentKeys.Count > 0)
      {
        // Subclasses of EarningSummaryDLO are treated as earning summary parents too. Any other
        // parent type throws.
        if (parentDLOType == typeof(EarningSummaryDLO) || parentDLOType.IsSubclassOf(typeof(EarningSummaryDLO)))
        {
          rows = DeleteForEarningSummaryParents(parentKeys, dbOperation);
        }
        else
        {
          throw new InvalidOperationException("Trying to delete earnSummWages for unknown parent type.");
        }
      }
      return rows;
    }

    protected int DeleteForEarningSummaryParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      Log.Debug(LogFile.LogCategory.Database, "Deleting earnSummWages for EarningSummary parents");
      List<KeyInfoBase> deletedKeys = new List<KeyInfoBase>();
      int rowsAffected = 0;

      using (IDbCommand command = dbOperation.CreateCommand())
      {
        command.CommandType = CommandType.Text;
        StringBuilder whereClause = new StringBuilder();
        for (int i = 0; i < parentKeys.Count; i++)
        {
          // Every parent key must be a single-Guid KeyInfo, otherwise this cast throws.
          KeyInfo<Guid> parentKey = (KeyInfo<Guid>)parentKeys[i];
          if (i != 0)
          {
            // For three keys the clause reads: col=? OR (col=?) OR (col=?). Only keys after the
            // first are parenthesized.
            whereClause.Append(" OR (");
          }

          string whParam = string.Format(":wh{0}", i.ToString());
          whereClause .AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EarningSummaryGUID"));
          // Parameters are added in the same order as the ? markers, one per parent key.
          EntityDLO.AddGuidParameter(command, false, whParam, parentKey.Key);

          if (i != 0)
          {
            whereClause.Append(")");
          }
        }
        command.CommandText = string.Format(
          "SELECT {0} FROM {1} WHERE {2}",
           PrimaryKeyColumnNames,  DbManager.Instance.FormatTableName(TableName), whereClause.ToString());
        // The keys of the rows to be deleted are gathered first so their own children can be
        // removed before these rows.
        using (IDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            KeyInfoBase key = GetKeyFromReader(reader);
            deletedKeys.Add(key);
          }
        }
        // Child rows go before this table's rows, so dependent rows are never left pointing at
        // deleted ones.
        rowsAffected = DeleteChildrenOf(deletedKeys, dbOperation);

        // The same command and parameters are reused, so the DELETE hits exactly the rows the
        // SELECT found.
        command.CommandText = string.Format(
          "DELETE FROM {0} WHERE {1}",
          DbManager.Instance.FormatTableName(TableName), whereClause.ToString());
        Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting earnSummWages: {0}", Helpers.DumpCommandAndParameters(command));
        int rows = command.ExecuteNonQuery();
        // A changeset is recorded only when rows were actually deleted and a recorder is set.
        if ((rows > 0) && (DbInstances.ChangesetRecorder != null))
        {
          DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
        }
        // The total counts both the child rows and this table's rows.
        rowsAffected += rows;
      }
      Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} earnSummWages.", rowsAffected.ToString());
      return rowsAffected;
    }

    #endregion Reflection Methods
  }
}
