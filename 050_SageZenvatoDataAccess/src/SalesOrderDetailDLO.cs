using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
  public class SalesOrderDetailDLO : OrderDetailDLO
  {
    private static volatile SalesOrderDetailDLO s_DLO;
    private static object s_syncRoot = new object();

    /// <summary>
    /// Protected so that callers use Instance, while derived DLOs can still construct.
    /// </summary>
    protected SalesOrderDetailDLO()
    {

    }

    #region EntityDLO overrides

    // Expressed this way, instead of just overriding this.WhereFilter, in order
    // to provide minimum exposure of what is sometimes a private value (and is
    // private for this DLO, since it is accessed by derived DLO's).
    protected override string WhereFilter
    {
      // Limits rows to sales-order lines. For example, "JournalRowEx" = the integer value of
      // JournalRowExType.SalesOrder, taken from the enum, not a parameter.
      get { return String.Format("\"{0}\" = {1}", this.ColumnNameFromEnum(PropertyEnums.SalesOrderDetailProperty.JournalRowEx), (int)JournalRowExType.SalesOrder); }
    }

    public override EntityDHO CreateDHO()
    {
      return new SalesOrderDetailDHO();
    }

    // Find the DB column name from an enum value.
    public override string ColumnNameFromEnum(Enum value)
    {
      String columnName = null;
      // An enum value outside this set gives null rather than an exception.
      switch ((PropertyEnums.SalesOrderDetailProperty)value)
      {
        case PropertyEnums.SalesOrderDetailProperty.Amount:
          columnName = "Amount";
          break;
        case PropertyEnums.SalesOrderDetailProperty.DateCleared:
          columnName = "DateCleared";
          break;
        case PropertyEnums.SalesOrderDetailProperty.DistNumber:
          columnName = "DistNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.GLAcntNumber:
          columnName = "GLAcntNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.GUID:
          // GUID is stored in the rGUID column.
          columnName = "rGUID";
          break;
        case PropertyEnums.SalesOrderDetailProperty.IncludeInGL:
          columnName = "IncludeInGL";
          break;
        case PropertyEnums.SalesOrderDetailProperty.Journal:
          columnName = "Journal";
          break;
        case PropertyEnums.SalesOrderDetailProperty.PostOrder:
          columnName = "PostOrder";
          break;
        case PropertyEnums.SalesOrderDetailProperty.Revision:
          // Revision is stored as LastUpdateCounter.
          columnName = "LastUpdateCounter";
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowDate:
          columnName = "RowDate";
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowDescription:
          columnName = "RowDescription";
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowNumber:
          columnName = "RowNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowType:
          columnName = "RowType";
          break;
        case PropertyEnums.SalesOrderDetailProperty.CostRecordNumber:
          columnName = "CostRecordNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.JobRecordNumber:
          columnName = "JobRecordNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.PhaseRecordNumber:
          columnName = "PhaseRecordNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.JournalRowEx:
          columnName = "JournalRowEx";
          break;
        case PropertyEnums.SalesOrderDetailProperty.LinkJournalRowEx:
          columnName = "LinkJournalRowEx";
          break;
        case PropertyEnums.SalesOrderDetailProperty.AmountReceived:
          columnName = "AmountReceived";
          break;
        case PropertyEnums.SalesOrderDetailProperty.ItemRecordNumber:
          columnName = "ItemRecordNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.POCreated:
          columnName = "POCreated";
          break;
        case PropertyEnums.SalesOrderDetailProperty.QtyReceived:
          columnName = "QtyReceived";
          break;
        case PropertyEnums.SalesOrderDetailProperty.Quantity:
          columnName = "Quantity";
          break;
        case PropertyEnums.SalesOrderDetailProperty.StockingQtyReceived:
          columnName = "StockingQtyReceived";
          break;
        case PropertyEnums.SalesOrderDetailProperty.StockingQuantity:
          columnName = "StockingQuantity";
          break;
        case PropertyEnums.SalesOrderDetailProperty.StockingUnitPrice:
          // Price properties are stored in the cost columns: StockingUnitPrice maps to
          // StockingUnitCost and UnitPrice to UnitCost.
          columnName = "StockingUnitCost";
          break;
        case PropertyEnums.SalesOrderDetailProperty.UnitPrice:
          columnName = "UnitCost";
          break;
        case PropertyEnums.SalesOrderDetailProperty.UnitMeasureGuid:
          columnName = "UMGUID";
          break;
        case PropertyEnums.SalesOrderDetailProperty.CustomerRecordNumber:
          columnName = "CustomerRecordNumber";
          break;
        case PropertyEnums.SalesOrderDetailProperty.SalesTaxType:
          columnName = "SalesTaxType";
          break;
        case PropertyEnums.SalesOrderDetailProperty.TaxAuthorityCode:
          columnName = "TaxAuthorityCode";
          break;
      }
      return columnName;
    }

    // Find the DB column name from a DHO property name.
    public override string ColumnNameFromProperty(string propertyName)
    {
      String columnName = null;
      // Property names are matched with case-sensitive string compare; a name not listed gives
      // null.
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
        case "AmountReceived":
          columnName = "AmountReceived";
          break;
        case "ItemRecordNumber":
          columnName = "ItemRecordNumber";
          break;
        case "POCreated":
          columnName = "POCreated";
          break;
        case "QtyReceived":
          columnName = "QtyReceived";
          break;
        case "Quantity":
          columnName = "Quantity";
          break;
        case "StockingQtyReceived":
          columnName = "StockingQtyReceived";
          break;
        case "StockingQuantity":
          columnName = "StockingQuantity";
          break;
        case "StockingUnitPrice":
          columnName = "StockingUnitCost";
          break;
        case "UnitPrice":
          columnName = "UnitCost";
          break;
        case "UnitMeasureGuid":
          columnName = "UMGUID";
          break;
        case "CustomerRecordNumber":
          columnName = "CustomerRecordNumber";
          break;
        case "SalesTaxType":
          columnName = "SalesTaxType";
          break;
        case "TaxAuthorityCode":
          columnName = "TaxAuthorityCode";
          break;
      }
      return columnName;
    }

    /// <summary>
    /// Appends a parameter with the given name in the parameter collection in command.
    /// </summary>
    /// <param name="command">Command to add the parameter to.</param>
    /// <param name="parameterName">Parameter name to append.</param>
    /// <param name="sortOrder">SortOrder which should be used to create the parameter.</param>
    /// <param name="dho">Instance of dho to be used to retrieve associated data to be used with
    /// the creation of the parameter.</param>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command,
        string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
    {
      SalesOrderDetailDHO orderDetail = (SalesOrderDetailDHO)dho;
      IDbDataParameter parameter = command.CreateParameter();

      // Only the listed properties can become a value parameter; any other property throws
      // InvalidCastException.
      switch ((PropertyEnums.SalesOrderDetailProperty)sortOrder.Property)
      {
        case PropertyEnums.SalesOrderDetailProperty.Amount:
          parameter.Value = orderDetail.Amount;
          parameter.DbType = DbType.Decimal;
          // Money and quantity values are sent with precision 39 and scale 19, the same for all
          // decimal fields.
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.DateCleared:
          parameter.Value = orderDetail.DateCleared;
          parameter.DbType = DbType.Date;
          break;
        case PropertyEnums.SalesOrderDetailProperty.DistNumber:
          parameter.Value = orderDetail.DistNumber;
          parameter.DbType = DbType.Int16;
          break;
        case PropertyEnums.SalesOrderDetailProperty.GLAcntNumber:
          parameter.Value = orderDetail.GLAcntNumber;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.GUID:
          parameter.Value = orderDetail.GUID.ToByteArray();
          parameter.DbType = DbType.Binary;
          parameter.Size = 16;
          break;
        case PropertyEnums.SalesOrderDetailProperty.Journal:
          parameter.Value = orderDetail.Journal;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.PostOrder:
          parameter.Value = orderDetail.PostOrder;
          parameter.DbType = DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.Revision:
          parameter.Value = orderDetail.Revision;
          parameter.DbType = DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowDate:
          parameter.Value = orderDetail.RowDate;
          parameter.DbType = DbType.Date;
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowDescription:
          parameter.Value = orderDetail.RowDescription;
          parameter.DbType = DbType.String;
          parameter.Size = 160;
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowNumber:
          parameter.Value = orderDetail.RowNumber;
          parameter.DbType = DbType.Int16;
          break;
        case PropertyEnums.SalesOrderDetailProperty.RowType:
          parameter.Value = orderDetail.RowType;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.CostRecordNumber:
          parameter.Value = orderDetail.CostRecordNumber;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.JobRecordNumber:
          parameter.Value = orderDetail.JobRecordNumber;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.PhaseRecordNumber:
          parameter.Value = orderDetail.PhaseRecordNumber;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.JournalRowEx:
          parameter.Value = orderDetail.JournalRowEx;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.LinkJournalRowEx:
          parameter.Value = orderDetail.LinkJournalRowEx;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.AmountReceived:
          parameter.Value = orderDetail.AmountReceived;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.ItemRecordNumber:
          parameter.Value = orderDetail.ItemRecordNumber;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.POCreated:
          parameter.Value = orderDetail.POCreated;
          parameter.DbType = DbType.Byte;
          break;
        case PropertyEnums.SalesOrderDetailProperty.QtyReceived:
          parameter.Value = orderDetail.QtyReceived;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.Quantity:
          parameter.Value = orderDetail.Quantity;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.StockingQtyReceived:
          parameter.Value = orderDetail.StockingQtyReceived;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.StockingQuantity:
          parameter.Value = orderDetail.StockingQuantity;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.StockingUnitPrice:
          parameter.Value = orderDetail.StockingUnitPrice;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.UnitPrice:
          parameter.Value = orderDetail.UnitPrice;
          parameter.DbType = DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderDetailProperty.UnitMeasureGuid:
          parameter.Value = orderDetail.UnitMeasureGuid.ToByteArray();
          parameter.DbType = DbType.Binary;
          parameter.Size = 16;
          break;
        case PropertyEnums.SalesOrderDetailProperty.CustomerRecordNumber:
          parameter.Value = (int)orderDetail.CustomerRecordNumber;
          parameter.DbType = DbType.Int32;
          break;
        case PropertyEnums.SalesOrderDetailProperty.SalesTaxType:
          parameter.Value = orderDetail.SalesTaxType;
          parameter.DbType = DbType.UInt16;
          break;
        case PropertyEnums.SalesOrderDetailProperty.TaxAuthorityCode:
          parameter.Value = orderDetail.TaxAuthorityCode;
          parameter.DbType = DbType.String;
          // Size 8 bounds the tax authority code sent in this parameter.
          parameter.Size = 8;
          break;
        default:
          throw new InvalidCastException("Unknown property given.");
      }
      // The name is set after the switch, so an unknown property throws before anything is added
      // to the command.
      parameter.ParameterName = parameterName;

      command.Parameters.Add(parameter);
      return parameter;
    }

    // Any properties that currently have a 1:1 correlation of
    // database_column->DHO_property can go in one of these Update Sets. Those that need to,
    // for whatever reason, have some sort of special initialization can go in the 
    // singleton fields.
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record,
      EntityDHO baseDHO, ref int currentColumn)
    {
      // The base fills its columns first and advances currentColumn, so this group's columns must
      // follow the base fields in the select list.
      base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
      SalesOrderDetailDHO orderDetail = (SalesOrderDetailDHO)baseDHO;

      switch (groupNumber)
      {
        case 0:
          orderDetail.CustomerRecordNumber = (uint)GetInt32(record, currentColumn++);
          // The three reads must follow the column order in SelectFieldsForGroup (customer, tax
          // type, authority), not the order used for updates.
          orderDetail.SalesTaxType = GetUInt16(record, currentColumn++);
          orderDetail.TaxAuthorityCode = GetString(record, currentColumn++);
          // Marks the freshly loaded DHO as matching the database, so assigning these properties
          // does not count as an edit.
          orderDetail.IsUnchanged = true;
          break;
        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
              groupNumber.ToString(), GetType().Name));
      }
    }

    /// <summary>
    /// Used to construct a string that is a comma separated list of 
    /// fields (db columns) for a given propertyFilter. 
    /// </summary>
    /// <param name="groupNumber">The group of properties to load.</param>
    protected override string SelectFieldsForGroup(int groupNumber)
    {
      string single = base.SelectFieldsForGroup(groupNumber);

      // A separator is needed only when the base produced columns; with an empty or null base
      // result the list starts directly.
      if (single != null && single.Length > 0)
        single += ", ";

      switch (groupNumber)
      {
        case 0:
          single += "\"CustomerRecordNumber\", \"SalesTaxType\", \"TaxAuthorityCode\"";
          break;
        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
              groupNumber.ToString(), GetType().Name));
      }
      return single;
    }

    // Any properties that currently have a 1:1 correlation of
    // SQL parameter -> DHO_property can go in one of these Update Sets. Those that need to,
    // for whatever reason, have some sort of special handling can go in the
    // singleton fields.
    #region Update Helpers

    // Any properties that currently have a 1:1 correlation of parameter -> 
    // DHO_Property can go in this Set. Those that need to, for whatever reason, have
    // some sort of special handling can go in the singleton fields.
    // NOTE: The order of these Parameters needs to match the order in 
    // UpdateColumns...() is parameter specifications (the result strings match order, but values 
    // (the parameters) need to be handled in the same order.
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command,
        DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
      IDbDataParameter p;
      SalesOrderDetailDHO orderDetail = (SalesOrderDetailDHO)baseDHO;
      p = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)orderDetail.CustomerRecordNumber);
      p = AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, orderDetail.TaxAuthorityCode);
      // This order (customer, authority, tax type) must match the "?" order in
      // GetUpdateColumnsForGroup, which differs from the select order.
      p = AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)orderDetail.SalesTaxType);
    }

    // Any properties that currently have a 1:1 correlation of parameter -> 
    // DHO_Property can go in one of these Update Sets. Those that need to,
    // for whatever reason, have some sort of special handling can go in the singleton
    // fields.
    // NOTE: The order of these Parameters needs to match the order in 
    // UpdateColumns...() is parameter specifications (the result strings match 
    // order, but values (the parameters) need to be handled in the same order.
    protected override void AddUpdateCommandParametersForDHO(int groupNumber, 
        EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

      IDbDataParameter p;
      SalesOrderDetailDHO orderDetail = (SalesOrderDetailDHO)baseDHO;

      switch (groupNumber)
      {
        case 0:
          p = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)orderDetail.CustomerRecordNumber);
          p = AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, orderDetail.TaxAuthorityCode);
          // The order must match the placeholders in GetUpdateColumnsForGroup, or the values bind
          // to the wrong columns.
          p = AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)orderDetail.SalesTaxType);
          break;
        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
              groupNumber.ToString(), GetType().Name));
      }
    }

    /// <summary>
    /// Gets the SQL text to be used for an insert/update command for a DHO. Used to set
    /// the values on the database for the given groupNumber
    /// </summary>
    /// <param name="groupNumber">The group number.</param>
    protected override string GetUpdateColumnsForGroup(int groupNumber)
    {
      string single = base.GetUpdateColumnsForGroup(groupNumber);

      // Same separator rule as SelectFieldsForGroup; the base columns keep their place before
      // these.
      if (single != null && single.Length > 0)
        single += ", ";

      switch (groupNumber)
      {
        case 0:
          // The placeholders are positional and are appended after the base columns. The base
          // parameters must come first, which is why the base Add...ParametersForDHO runs first.
          single += "\"CustomerRecordNumber\" = ?, \"TaxAuthorityCode\" = ?, \"SalesTaxType\" = ?";
          break;
        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
              groupNumber.ToString(), GetType().Name));
      }
      return single;
    }
    #endregion

    /// <summary>
    /// This method is used to set the parent information for a list
    /// of child EntityDHOs. Base clases override this method to
    /// decided what properties in an EntityDHO need to be set so that
    /// the parent relationship is resolved.
    /// </summary>
    public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
    {
      // Map store sales order detail properties
      SalesOrderDetailDHO orderDetail = (SalesOrderDetailDHO)child;

      // Only a SalesOrderDHO parent links through PostOrder; other parents fall back to the base
      // mapping.
      if (parent is SalesOrderDHO)
      {
        SalesOrderDHO salesOrder = parent as SalesOrderDHO;
        orderDetail.PostOrder = salesOrder.PostOrder;
      }
      else
        base.ResolveParentRelationships(parent, child);
    }
 
    /// <summary>
    /// Deletes the database entries from the corresponding tables for all passed items.
    /// </summary>
    /// <param name="parentDLOType">Type of parent DLO that this DLO is a child of.</param>
    /// <param name="parentKeys">The keys for the particular objects
    /// to be deleted.</param>
    public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys,
      DbOperationContext dbOperation)
    {
      int rowsAffected = 0;

      // With an empty key list, nothing runs and 0 is returned, whatever the parent type.
      if (parentKeys.Count != 0)
      {
        // SalesOrderDLO and its subclasses are the only parents accepted; any other type throws.
        if (parentDLOType == typeof(SalesOrderDLO) || parentDLOType.IsSubclassOf(typeof(SalesOrderDLO)))
          rowsAffected = DeleteForSalesOrderParents(parentKeys, dbOperation);
        else
          throw new InvalidOperationException("Trying to delete salesOrderDetails for unknown parent type.");
      }

      return rowsAffected;
    }

    protected int DeleteForSalesOrderParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      Log.Debug(LogFile.LogCategory.Database, "Deleting salesOrderDetails for SalesOrder" +
        " parents");
      List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
      int totalAffected = 0;

      using (IDbCommand command1 = dbOperation.CreateCommand())
      {
        command1.CommandType = CommandType.Text;

        StringBuilder wheres = new StringBuilder();

        //
        // Need to build string like this:
        //    where PostOrder=orderNumber1 OR PostOrder=
        //    orderNumber2 OR ...
        //
        for (int n = 0; n < parentKeys.Count; n++)
        {
          // Parent keys must be KeyInfo<int>; any other key type throws InvalidCastException here.
          KeyInfo<int> key = (KeyInfo<int>)((KeyInfo<int>)parentKeys[n]);
          if (n != 0)
          {
            // Parameters are positional, so each ":whN" value must be added in the same order as
            // its "?" in the text. The same parameters then serve both the SELECT and the DELETE,
            // because only CommandText changes between them.
            wheres.Append(" OR (");
          }

          string parameterName = ":wh" + n.ToString();
          wheres.AppendFormat(" {0}=?",
            
            DbManager.Instance.FormatIdentifier("PostOrder"));
            // The int key is cast to uint for the PostOrder parameter; a negative key would wrap
            // to a large value.
            AddParameter(command1, false, parameterName, DbType.UInt32, (uint)key.Key);

          if (n != 0)
          {
            wheres.Append(")");
          }
        }

        // With three parents the clause reads " PostOrder=? OR ( PostOrder=?) OR ( PostOrder=?)".
        command1.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames,
            DbManager.Instance.FormatTableName(TableName), wheres);

        // remember SalesOrderDetail keys, so we can delete their children
        using (IDataReader reader = command1.ExecuteReader())
        {
          while (reader.Read())
          {
            KeyInfoBase key = GetKeyFromReader(reader);
            childKeys.Add(key);
          }
        }

        // Delete our children.
        totalAffected = DeleteChildrenOf(childKeys, dbOperation);

        // Now perform the actual delete.
        command1.CommandText = String.Format("DELETE FROM {0} WHERE {1}", 
            DbManager.Instance.FormatTableName(TableName), wheres);

        Log.DebugFormat(LogFile.LogCategory.DatabaseDetail, "Deleting salesOrderDetails: {0}",
          Helpers.DumpCommandAndParameters(command1));

        // Runs the DELETE with the same WHERE clause and parameters as the SELECT above.
        int deleted = command1.ExecuteNonQuery();

        // The changeset is captured only when rows were actually removed and a recorder is
        // configured.
        if (deleted > 0 && DbInstances.ChangesetRecorder != null)
          DbInstances.ChangesetRecorder.CaptureChangeset(command1, this.TableName, dbOperation);

        // The total counts both the child rows and the detail rows.
        totalAffected += deleted;
      }

      Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} salesOrderDetails.", totalAffected.ToString());

      return totalAffected;
    }
    #endregion

    public static SalesOrderDetailDLO Instance
    {
      get
      {
        // Double-checked creation: the volatile field and the second check under the lock create
        // one instance across threads.
        if (s_DLO == null)
        {
          lock (s_syncRoot)
          {
            if (s_DLO == null)
              s_DLO = new SalesOrderDetailDLO();
          }
        }
        return s_DLO;
      }
    }
  }
}
