/*
 * Maps assembly adjustment detail rows between AssemblyAdjustmentDetailDHO objects and a database
 * table, through one shared, lazily created instance. Reads go through SelectFieldsForGroup and
 * FillDHOFromReader, which must list the group 0 columns in the same order. Inserts and updates
 * add parameters for the same five columns, and WhereFilter limits rows to the assembly-adjustment
 * journal. Property enums and names are translated to column names, several of which differ from
 * the property names. Deleting by parent first selects the matching detail keys and removes their
 * children, then deletes the rows and records a changeset when any were removed.
 */
using System ;
using System.Collections.Generic ;
using System.Text ;
using System.Data ;

using Sage.DALRONO.RALNONO.Framework.DataAccess ;
using Sage.DALRONO.RALNONO.Framework.Common.Collections ;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums ;
using PropertySortOrder = Sage.DALRONO.RALNONO.Framework.Common.PropertySortOrder;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common ;

namespace Sage.Zenvato.DataAccess
{
  public class AssemblyAdjustmentDetailDLO : TransactionDetailDLO
  {
	  /// <summary> Singleton object for this class. </summary>
	  static volatile AssemblyAdjustmentDetailDLO s_DLO = null ;

	  /// <summary>
	  /// Protected, so callers go through Instance while subclasses can still construct.
	  /// </summary>
	  protected AssemblyAdjustmentDetailDLO()
	  {
	  }

    protected override string WhereFilter
    {
      // Produces a filter such as "Journal" = N, where N is the integer value of
      // JournalType.AssembliesAdj; the column name comes from ColumnNameFromEnum, so changing that
      // mapping changes this filter too.
      get { return String.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.AssemblyAdjustmentDetailProperty.Journal), (int)JournalType.AssembliesAdj); }
    }

    /// <summary>
    /// Returns a new AssemblyAdjustmentDetailDHO on each call, already stamped with the
    /// assembly-adjustment journal by its constructor.
    /// </summary>
    public override EntityDHO CreateDHO()
	  {
      AssemblyAdjustmentDetailDHO dho = new AssemblyAdjustmentDetailDHO();
		  return dho;
	  }
		
	  /// <summary>
	  /// Translates an AssemblyAdjustmentDetailProperty member to its column name; a member with no
	  /// case here leaves columnName null, which is returned.
	  /// </summary>
	  public override string ColumnNameFromEnum(Enum value)
	  {
      string columnName = null;

      switch ((PropertyEnums.AssemblyAdjustmentDetailProperty) value)
      {
        case PropertyEnums.AssemblyAdjustmentDetailProperty.Amount:
          columnName = "Amount";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.DateCleared:
          columnName = "DateCleared";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.DistNumber:
          columnName = "DistNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.GLAcntNumber:
          columnName = "GLAcntNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.GUID:
          // The GUID property lives in the rGUID column, the same name that LookupKeyColumnNames
          // returns.
          columnName = "rGUID";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.IncludeInGL:
          columnName = "IncludeInGL";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.Journal:
          columnName = "Journal";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.PostOrder:
          columnName = "PostOrder";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.Revision:
          // Revision is stored in LastUpdateCounter, not in a column named after the property.
          columnName = "LastUpdateCounter";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowDate:
          columnName = "RowDate";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowDescription:
          columnName = "RowDescription";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowNumber:
          columnName = "RowNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowType:
          columnName = "RowType";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.CostRecordNumber:
          columnName = "CostRecordNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.JobRecordNumber:
          columnName = "JobRecordNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.PhaseRecordNumber:
          columnName = "PhaseRecordNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.JournalRowEx:
          columnName = "JournalRowEx";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.LinkJournalRowEx:
          columnName = "LinkJournalRowEx";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.UnitPrice:
          // UnitPrice and Quantity map to the stocking columns, matching the names used in the
          // SELECT, INSERT and UPDATE lists below.
          columnName = "StockingUnitCost";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.Quantity:
          columnName = "StockingQuantity";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.ItemRecordNumber:
          columnName = "ItemRecordNumber";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.IncludeInInventory:
          // The enum member IncludeInInventory maps to the IncludeInInvLedger column, which the
          // DHO exposes as IncludeInInvLedger.
          columnName = "IncludeInInvLedger";
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.UnitMeasureGUID:
          columnName = "UMGUID";
          break;
      }

      return columnName;
	  }

    /// <summary>
    /// Gives the same mapping keyed by the property name string; matching is ordinal and
    /// case-sensitive, so only the exact spelling in each case label is found, and any other name
    /// returns null.
    /// </summary>
    public override string ColumnNameFromProperty(string propertyName)
	  {
      string columnName = null;

      switch (propertyName)
      {
        case "Amount":
          columnName = "Amount";
          break;

        case "DateCleared":
          columnName = "DateCleared";
          break;

        case "DistNumber":
          columnName = "DistNumber";
          break;

        case "GLAcntNumber":
          columnName = "GLAcntNumber";
          break;

        case "GUID":
          columnName = "rGUID";
          break;

        case "IncludeinGL":
          columnName = "IncludeInGL";
          break;

        case "Journal":
          columnName = "Journal";
          break;

        case "PostOrder":
          columnName = "PostOrder";
          break;

        case "Revision":
          columnName = "LastUpdateCounter";
          break;

        case "RowDate":
          columnName = "RowDate";
          break;

        case "RowDescription":
          columnName = "RowDescription";
          break;

        case "RowNumber":
          columnName = "RowNumber";
          break;

        case "RowType":
          columnName = "RowType";
          break;

        case "CostRecordNumber":
          columnName = "CostRecordNumber";
          break;

        case "JobRecordNumber":
          columnName = "JobRecordNumber";
          break;

        case "PhaseRecordNumber":
          columnName = "PhaseRecordNumber";
          break;

        case "JournalRowEx":
          columnName = "JournalRowEx";
          break;

        case "LinkJournalRowEx":
          columnName = "LinkJournalRowEx";
          break;

        case "UnitPrice":
          columnName = "StockingUnitCost";
          break;

        case "Quantity":
          columnName = "StockingQuantity";
          break;

        case "ItemRecordNumber":
          columnName = "ItemRecordNumber";
          break;

        case "IncludeInInvLedger":
          columnName = "IncludeInInvLedger";
          break;

        case "UnitMeasureGUID":
          columnName = "UMGUID";
          break;
      }

      return columnName;
    }

    #region DHO to DB Support
    /// <summary>
    /// Builds one parameter from the DHO value selected by sortOrder.Property, sets its DbType and
    /// size, names it and adds it to command. Only the properties listed here are handled. Any
    /// other, such as IncludeInGL or IncludeInInventory, reaches the default and throws
    /// InvalidCastException. A dho that is not an AssemblyAdjustmentDetailDHO fails the cast before
    /// that.
    /// </summary>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command,
      string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
    {
      AssemblyAdjustmentDetailDHO actualDHO = (AssemblyAdjustmentDetailDHO) dho;
      IDbDataParameter parameter = command.CreateParameter();

      switch ((PropertyEnums.AssemblyAdjustmentDetailProperty) sortOrder.Property)
      {
        case PropertyEnums.AssemblyAdjustmentDetailProperty.Amount:
          parameter.Value = actualDHO.Amount;
          parameter.DbType = DbType.Decimal;
          // Precision 39 with scale 19 leaves 20 digits before the decimal point and 19 after;
          // UnitPrice and Quantity use the same settings.
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.DateCleared:
          parameter.Value = actualDHO.DateCleared;
          parameter.DbType = DbType.Date;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.DistNumber:
          parameter.Value = actualDHO.DistNumber;
          parameter.DbType = DbType.Int16;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.GLAcntNumber:
          parameter.Value = actualDHO.GLAcntNumber;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.GUID:
          // GUIDs are sent as their 16-byte array form in a binary parameter, as UnitMeasureGUID
          // is below.
          parameter.Value = actualDHO.GUID.ToByteArray();
          parameter.DbType = DbType.Binary;
          parameter.Size = 16;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.Journal:
          parameter.Value = actualDHO.Journal;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.PostOrder:
          parameter.Value = actualDHO.PostOrder;
          parameter.DbType = DbType.UInt32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.Revision:
          parameter.Value = actualDHO.Revision;
          parameter.DbType = DbType.UInt32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowDate:
          parameter.Value = actualDHO.RowDate;
          parameter.DbType = DbType.Date;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowDescription:
          parameter.Value = actualDHO.RowDescription;
          parameter.DbType = DbType.String;
          parameter.Size = 160;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowNumber:
          parameter.Value = actualDHO.RowNumber;
          parameter.DbType = DbType.Int16;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.RowType:
          parameter.Value = actualDHO.RowType;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.CostRecordNumber:
          parameter.Value = actualDHO.CostRecordNumber;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.JobRecordNumber:
          parameter.Value = actualDHO.JobRecordNumber;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.PhaseRecordNumber:
          parameter.Value = actualDHO.PhaseRecordNumber;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.JournalRowEx:
          parameter.Value = actualDHO.JournalRowEx;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.LinkJournalRowEx:
          parameter.Value = actualDHO.LinkJournalRowEx;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.UnitPrice:
          parameter.Value = actualDHO.UnitPrice;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.Quantity:
          parameter.Value = actualDHO.Quantity;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.ItemRecordNumber:
          parameter.Value = actualDHO.ItemRecordNumber;
          parameter.DbType = DbType.Int32;
          break;

        case PropertyEnums.AssemblyAdjustmentDetailProperty.UnitMeasureGUID:
          parameter.Value = actualDHO.UnitMeasureGUID.ToByteArray();
          parameter.DbType = DbType.Binary;
          parameter.Size = 16;
          break;

        default:
          throw new InvalidCastException("Unknown property given.");
      }

      // The name is set only after the switch, so the default branch throws before anything is
      // added to command.
      parameter.ParameterName = parameterName;
      command.Parameters.Add(parameter);
      return parameter;
    }
    #endregion

    #region Key updating support
    /// <summary>
    /// Only Guid keys are accepted, and they map to the single rGUID column; any other key type is
    /// logged under DataUpgradeImport and rejected with ArgumentException.
    /// </summary>
    protected override string[] LookupKeyColumnNames(KeyInfoBase key)
    {
      string[] columns;

      if (key is KeyInfo<Guid>)
      {
        columns = new string[] { "rGUID" };
      }
      else
      {
        Log.Error(LogFile.LogCategory.DataUpgradeImport, "Bad key type given for AssemblyAdjustmentDetail");
        throw new ArgumentException("Unknown key type", "key");
      }

      return columns;
    }
    #endregion

    #region DB to DHO support
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
      EntityDHO baseDHO, ref int currentColumn)
    {
      // The base class reads its own columns first and advances currentColumn past them, so the
      // reads below start right after the base fields.
      base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
      AssemblyAdjustmentDetailDHO dho = (AssemblyAdjustmentDetailDHO) baseDHO;

      if (groupNumber == 0)
      {
        // These five reads follow the column order in SelectFieldsForGroup; reordering either side
        // puts each value into the wrong property.
        dho.UnitPrice = GetDecimal(record, currentColumn++);
        dho.Quantity = GetDecimal(record, currentColumn++);
        // The column is read as Int32 and cast to uint; in an unchecked context a stored -1
        // becomes 4294967295.
        dho.ItemRecordNumber = (uint)GetInt32(record, currentColumn++);
        dho.IncludeInInvLedger = (GetInt32(record, currentColumn++) != 0);
        dho.UnitMeasureGUID = GetGuid(record, currentColumn++);

        // Marks the freshly filled DHO as unchanged, so the load itself does not count as an edit.
        dho.IsUnchanged = true;
      }
      else
      {
        // This entity has only group 0; any other number is rejected here, in the SELECT builder
        // and in both UPDATE builders.
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), this.GetType().Name));
      }
    }
    #endregion

    #region SELECT statement support
    protected override string SelectFieldsForGroup(int groupNumber)
    {
      string columnNameList = base.SelectFieldsForGroup(groupNumber);

      // The separator is added only when the base returned columns; for example, a base list "A,
      // B" becomes "A, B, " before the stocking columns. If the base returned null, concatenating
      // with null yields just this list.
      if ((columnNameList != null) && (columnNameList.Length > 0))
      {
        columnNameList += ", ";
      }

      if (groupNumber == 0)
      {
        columnNameList +=
          "\"StockingUnitCost\", " +
          "\"StockingQuantity\", " +
          "\"ItemRecordNumber\", " +
          "\"IncludeInInvLedger\", " +
          "\"UMGUID\"";
      }
      else
      {
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), this.GetType().Name));
      }

      return columnNameList;
    }
    #endregion

    #region INSERT statement support
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
      IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      // Base transaction detail parameters are added first, then the five group 0 columns, each
      // under a parameter name that matches its column.
      base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
      AssemblyAdjustmentDetailDHO dho = (AssemblyAdjustmentDetailDHO) baseDHO;
      IDbDataParameter parameter;

      // The uint is cast to int for the Int32 parameter; in an unchecked context 4294967295 is
      // sent as -1, which is the reverse of the read in FillDHOFromReader.
      parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.Int32, (int)dho.ItemRecordNumber);
      // The bool itself is passed as the value with DbType Int32; how it is converted is left to
      // EntityDLO.AddParameter and the data provider.
      parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeInInvLedger", DbType.Int32, dho.IncludeInInvLedger);
      parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StockingQuantity", DbType.Decimal, dho.Quantity);
      parameter.Precision = 39;
      parameter.Scale = 19;

      parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StockingUnitCost", DbType.Decimal, dho.UnitPrice);
      parameter.Precision = 39;
      parameter.Scale = 19;

      parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UnitMeasureGUID);
    }
    #endregion

    #region UPDATE statement support
    protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
      IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
      AssemblyAdjustmentDetailDHO dho = (AssemblyAdjustmentDetailDHO) baseDHO;
      IDbDataParameter parameter;

      // The SET list from GetUpdateColumnsForGroup uses positional ? markers, so these parameters
      // must follow the base ones in the same order: ItemRecordNumber, IncludeInInvLedger,
      // StockingQuantity, StockingUnitCost, UMGUID.
      if (groupNumber == 0)
      {
        parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ItemRecordNumber", DbType.Int32, (int)dho.ItemRecordNumber);
        parameter = EntityDLO.AddParameter(command, isReusingCmd, ":IncludeInInvLedger", DbType.Int32, dho.IncludeInInvLedger);
        parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StockingQuantity", DbType.Decimal, dho.Quantity);
        parameter.Precision = 39;
        parameter.Scale = 19;

        parameter = EntityDLO.AddParameter(command, isReusingCmd, ":StockingUnitCost", DbType.Decimal, dho.UnitPrice);
        parameter.Precision = 39;
        parameter.Scale = 19;

        parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":UMGUID", dho.UnitMeasureGUID);
      }
      else
      {
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), this.GetType().Name));
      }
    }

    protected override string GetUpdateColumnsForGroup(int groupNumber)
    {
      string columnNameList = base.GetUpdateColumnsForGroup(groupNumber);

      // Same separator rule as SelectFieldsForGroup: ", " is added only when the base contributed
      // columns.
      if ((columnNameList != null) && (columnNameList.Length > 0))
      {
        columnNameList += ", ";
      }

      if (groupNumber == 0)
      {
        columnNameList +=
          "\"ItemRecordNumber\" = ?, " +
          "\"IncludeInInvLedger\" = ?, " +
          "\"StockingQuantity\" = ?, " +
          "\"StockingUnitCost\" = ?, " +
          "\"UMGUID\" = ?";
      }
      else
      {
        throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), this.GetType().Name));
      }

      return columnNameList;
    }
    #endregion

    #region Relationship management methods
    /// <summary>
    /// When the parent is an assembly adjustment header, the child takes the header's PostOrder,
    /// which is the column DeleteForAssemblyAdjustmentParents filters on. Other parent types go to
    /// the base class.
    /// </summary>
    public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
    {
      AssemblyAdjustmentDetailDHO actualChild = (AssemblyAdjustmentDetailDHO) child;

      if (parent is AssemblyAdjustmentDHO)
      {
        AssemblyAdjustmentDHO actualParent = parent as AssemblyAdjustmentDHO;
        actualChild.PostOrder = actualParent.PostOrder;
      }
      else
      {
        base.ResolveParentRelationships(parent, child);
      }
    }

    /// <summary>
    /// When parentKeys is empty, returns 0 without doing anything and without checking
    /// parentDLOType. Otherwise parentDLOType must be AssemblyAdjustmentDLO or a subclass of it, or
    /// InvalidOperationException is thrown.
    /// </summary>
    public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys,
      DbOperationContext dbOperation)
    {
      int totalRowCount = 0;

      if (parentKeys.Count > 0)
      {
        if (parentDLOType == typeof(AssemblyAdjustmentDLO)
            || parentDLOType.IsSubclassOf(typeof(AssemblyAdjustmentDLO)))
        {
          totalRowCount = DeleteForAssemblyAdjustmentParents(parentKeys, dbOperation);
        }
        else
        {
          throw new InvalidOperationException("Trying to delete " +
            "assemblyAdjustmentDetails for unknown parent type.");
        }
      }

      return totalRowCount;
    }

    /// <summary>
    /// Each key in parentKeys must be a KeyInfo&lt;int&gt;, since it is cast and its Key used as a
    /// PostOrder value; any other key type throws InvalidCastException at the cast. The returned
    /// count adds the rows removed by DeleteChildrenOf to the rows removed here.
    /// </summary>
    protected int DeleteForAssemblyAdjustmentParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      Log.Debug(LogFile.LogCategory.DataUpgradeImport, "Deleting assemblyAdjustmentDetails for AssemblyAdjustment parents");

      List<KeyInfoBase> childKeyList = new List<KeyInfoBase>();
      int totalRowCount = 0;

      using (IDbCommand command = dbOperation.CreateCommand())
      {
        command.CommandType = CommandType.Text;

        StringBuilder whereClause = new StringBuilder();
        // Builds one PostOrder test per parent key, wrapping the second and later ones as OR
        // (...). For three keys the clause reads " PostOrder=? OR ( PostOrder=?) OR (
        // PostOrder=?)", with the identifier as FormatIdentifier returns it, and parameters :wh0,
        // :wh1 and :wh2 are added in that order to fill the ? markers.
        for (int resultIndex = 0; resultIndex < parentKeys.Count; resultIndex++)
        {
          KeyInfo<int> parentKey = (KeyInfo<int>)parentKeys[resultIndex];

          if (resultIndex != 0)
          {
            whereClause.Append(" OR (");
          }

          string parameter = string.Format(":wh{0}", resultIndex.ToString());
          whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
          // Key is an int cast to uint for the UInt32 parameter; in an unchecked context a
          // negative key wraps to a large positive value.
          EntityDLO.AddParameter(command, false, parameter, DbType.UInt32, (uint)parentKey.Key);

          if (resultIndex != 0)
          {
            whereClause.Append(")");
          }
        }

        // The primary keys of all matching detail rows are read before anything is deleted, so the
        // children of those rows can still be found.
        command.CommandText =
          String.Format("SELECT {0} FROM {1} WHERE {2}",
            PrimaryKeyColumnNames,
            DbManager.Instance.FormatTableName(TableName),
            whereClause.ToString());

        // The using block closes the reader before the same command is run again below.
        using (IDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            KeyInfoBase childKey = GetKeyFromReader(reader);
            childKeyList.Add(childKey);
          }
        }

        // Delete the children of the AssemblyAdjustmentDetail first.
        totalRowCount += DeleteChildrenOf(childKeyList, dbOperation);

        // Now we can delete the AssemblyAdjustmentDetail.
        command.CommandText =
          String.Format("DELETE FROM {0} WHERE {1}",
            DbManager.Instance.FormatTableName(TableName),
            whereClause.ToString());

        // The DELETE reuses the same command, where clause and parameters as the SELECT, so it
        // matches the same PostOrder values.
        Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting assemblyAdjustmentDetails: {0}",
          Helpers.DumpCommandAndParameters(command));

        // A changeset is captured only when at least one row was deleted and a recorder is
        // configured.
        int rowCount = command.ExecuteNonQuery();
        if (rowCount > 0 && DbInstances.ChangesetRecorder != null)
        {
          // Record the changeset
          DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
        }

        totalRowCount += rowCount;
      }

      Log.DebugFormat(LogFile.LogCategory.DataUpgradeImport, "Deleted {0} assemblyAdjustmentDetails.",
        totalRowCount.ToString());
      return totalRowCount;
    }
    #endregion

    #region Singleton Instace

    /// <summary>
    /// Lock object used only while the singleton is first created.
    /// </summary>
    private static object s_syncRoot = new object();
	  /// <summary>
	  /// Double-checked locking: the outer check skips the lock once the instance exists, and the
	  /// inner check stops two threads that both saw null from each creating one.
	  /// </summary>
	  public static AssemblyAdjustmentDetailDLO Instance
    {
	    get
	    {
        if (s_DLO == null)
        {
	        lock (s_syncRoot)
	        {
		        if (s_DLO == null)
		        {
          		    s_DLO = new AssemblyAdjustmentDetailDLO();
		        }
	        }
        }
		    return s_DLO ;
	    }
    }
      #endregion
  }
}
