namespace Sage.Zenvato.DataAccess
{
   using System;
   using System.Collections.Generic;
   using System.Data;
   using System.Data.Common;
   using System.ComponentModel;
   using System.Data.SqlClient;
   using System.Text;
   using System.Text.RegularExpressions;

   using Sage.DALRONO.RALNONO.Framework.Common;
   using Sage.DALRONO.RALNONO.Framework.Common.Collections;
   using Sage.DALRONO.RALNONO.Framework.DataAccess;
   using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
   using Sage.DALRONO.RALNONO.Framework.DataTypes;
   using Sage.Zenvato.DataAccess;
   using Sage.Zenvato.DataAccess.Collections;
   using Sage.Zenvato.DataTypes;
   using Sage.Zenvato.DataTypes.PropertyEnums;

   /// <summary>
   /// A DLO representing the Budgets table.
   /// </summary>
   public class BudgetDLO : ZenvatoDLO
   {
      #region Constants

      /// <summary>
      /// This must match the BudgetID column width and the size of 30 used for the ID parameter.
      /// ValidateKeyLengths rejects longer string keys before they reach the database.
      /// </summary>
      private const uint LENGTH_BUDGET_ID = 30;

      #endregion


      #region Class Data

      /// <summary>
      /// The field is volatile so the unlocked null check in Instance never sees a partly built
      /// object.
      /// </summary>
      private static volatile BudgetDLO s_DLO;

      private static Object s_syncRoot = new Object();

      #endregion


      #region Construction

      /// <summary>
      /// This constructor is here to explicitly restrict access to outsiders.
      /// </summary>
      protected BudgetDLO() : base()
      {
      }

      #endregion


      #region Attributes

      /// <summary>
      /// Returns the name of the database table where this data originates.
      /// </summary>
      public override string TableName
      {
         get
         {
            // Trust that the database table name never changes.
            return "Budgets";
         }
      }

      /// <summary>
      /// Returns the column name that provides the primary key for the table.
      /// </summary>
      public override string PrimaryKeyColumnNames
      {
         get
         {
            // Trust that the database table column names never change.
            return "BudgetGuid";
         }
      }

      /// <summary>
      /// Returns the column names that provides the revision for the table.
      /// </summary>
      public override string RevisionColumnNames
      {
         get
         {
            return "LastUpdateCounter";
         }
      }

      /// <summary>
      /// Default ORDER BY clause for Select commands.
      /// </summary>
      protected override string DefaultOrderByColumns
      {
         get
         {
            return "BudgetID";
         }
      }

      #endregion


      #region Operations

      /// <summary>
      /// Create a new DHO instance that this DLO supports.
      /// </summary>
      /// <returns>A new DHO instance.</returns>
      public override EntityDHO CreateDHO()
      {
         return new BudgetDHO();
      }

      /// <summary>
      /// Converts the given Enum value to the proper column name.
      /// </summary>
      /// <param name="value">Enum value to be converted.</param>
      /// <returns>Database column name.</returns>
      public override string ColumnNameFromEnum(Enum value)
      {
         string columnName = null;

         // Any property not listed returns null, so callers must handle a missing column name.
         switch ((BudgetProperty)value)
         {
            case BudgetProperty.Description:
               columnName = "BudgetDescription";
               break;
            case BudgetProperty.Guid:
               columnName = "BudgetGuid";
               break;
            case BudgetProperty.ID:
               columnName = "BudgetID";
               break;
            case BudgetProperty.Note:
               columnName = "Notes";
               break;
            case BudgetProperty.Revision:
               columnName = "LastUpdateCounter";
               break;
         }

         return columnName;
      }

      /// <summary>
      /// Converts the given DHO property name to the proper column name.
      /// </summary>
      /// <param name="propertyName">Property name to be converted.</param>
      /// <returns>Database column name.</returns>
      public override string ColumnNameFromProperty(string propertyName)
      {
         string columnName = null;

         // The names here must match the Budget cases in ColumnNameFromEnum. Details has no
         // column, so it maps to null.
         switch (propertyName)
         {
            case "Description":
               columnName = "BudgetDescription";
               break;
            case "Guid":
               columnName = "BudgetGuid";
               break;
            case "ID":
               columnName = "BudgetID";
               break;
            case "Note":
               columnName = "Notes";
               break;
            case "Revision":
               columnName = "LastUpdateCounter";
               break;
         }

         return columnName;
      }

      /// <summary>
      /// Provides ability to add DHO values as parameters.
      /// </summary>
      /// <param name="command">Command object that the value will be added to.</param>
      /// <param name="parameterName">Base name for the value to be added as a parameter to the given command.</param>
      /// <param name="sortOrder">Sort order and property that is being specified.</param>
      /// <param name="dho">DHO object that contains the value to be added.</param>
      /// <returns>The parameter instance that was appended.</returns>
      protected override IDbDataParameter AppendValueParameter(
         IDbCommand command,
         string parameterName,
         PropertySortOrder sortOrder,
         EntityDHO dho)
      {
         BudgetDHO budgetDHO = (BudgetDHO)dho;
         IDbDataParameter parameter = command.CreateParameter();

         switch ((BudgetProperty)sortOrder.Property)
         {
            case BudgetProperty.Description:
               parameter.Value = budgetDHO.Description;
               parameter.DbType = DbType.String;
               parameter.Size = 50;
               break;
            case BudgetProperty.Guid:
               parameter.Value = budgetDHO.Guid.ToByteArray();
               // The Guid is sent with a size of 16, the byte length of a Guid.
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case BudgetProperty.ID:
               parameter.Value = budgetDHO.ID;
               parameter.DbType = DbType.String;
               parameter.Size = 30;
               break;
            case BudgetProperty.Note:
               parameter.Value = budgetDHO.Note;
               parameter.DbType = DbType.String;
               parameter.Size = 250;
               break;
            case BudgetProperty.Revision:
               parameter.Value = budgetDHO.Revision;
               parameter.DbType = DbType.UInt32;
               break;
            default:
               // Any property without a column, such as Details, ends up here.
               throw new InvalidCastException("Unknown property given.");
         }

         parameter.ParameterName = parameterName;
         command.Parameters.Add(parameter);

         return parameter;
      }

      /// <summary>
      /// Gets the database field names for the primary key of the instance.
      /// </summary>
      /// <returns>The names of the key's columns in schema order.</returns>
      protected override string[] LookupKeyColumnNames(KeyInfoBase key)
      {
         string[] columnNames = null;

         // A Budget can be looked up by its Guid or by its string ID. Each kind of key maps to one
         // column.
         if (key is KeyInfo<Guid>)
         {
            columnNames = new string[] { "BudgetGuid" };
         }
         else if (key is KeyInfo<String>)
         {
            columnNames = new string[] { "BudgetID" };
         }
         else
         {
            Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for Budget");
            throw new ArgumentException("Unknown key type", nameof(key));
         }

         return columnNames;
      }

      /// <summary>
      /// Determines if the all fields within the key will fit the columns.
      /// </summary>
      protected override bool ValidateKeyLengths(KeyInfoBase key)
      {
         bool isValidForDatabase = true;
         string[] keyColumns = LookupKeyColumnNames(key);

         // Evaluate string fields for length.
         for (int columnIndex = 0; columnIndex < keyColumns.Length; columnIndex++)
         {
            string columnName = keyColumns[columnIndex];
            if (columnName == "BudgetID")
            {
               // Only string keys are checked for length; the loop stops at the first value that
               // is too long. Example: a 31-character ID fails against the limit of 30.
               isValidForDatabase = ((key.KeyValue(columnIndex) as string).Length <= LENGTH_BUDGET_ID);
            }

            if (!isValidForDatabase)
            {
               // Stop when we know the result.
               break;
            }
         }

         return isValidForDatabase;
      }

      /// <summary>
      /// Loads data from the given reader record into the DHO.
      /// </summary>
      /// <param name="groupNumber">Group number of columns to be copied between record and DHO.</param>
      /// <param name="record">The data record currently being processed.</param>
      /// <param name="baseDHO">DHO to hold the data from the record.</param>
      /// <param name="currentColumn">First column within the record holding a value for the DHO.  This
      /// should be passed by reference and updated with the next column number;  that way, the caller
      /// knows which columns were copied as part of this call.</param>
      /// <remarks>
      /// Use the static utility methods from the DataAccess base class to copy data
      /// from the record into the DHO instance.
      /// </remarks>
      protected override void FillDHOFromReader(
         Int32 groupNumber,
         IDataRecord record,
         EntityDHO baseDHO,
         ref Int32 currentColumn)
      {
         // The base class reads its columns first and moves currentColumn past them, so the reads
         // below start at the first Budget column.
         base.FillDHOFromReader(
            groupNumber,
            record,
            baseDHO,
            ref currentColumn);
         BudgetDHO budgetDHO = (BudgetDHO)baseDHO;

         if (groupNumber == 0)
         {
            // The order of these reads must match the column list in SelectFieldsForGroup:
            // description, guid, ID, notes, counter.
            budgetDHO.Description = EntityDLO.GetString(record, currentColumn++);
            budgetDHO.Guid = EntityDLO.GetGuid(record, currentColumn++);
            budgetDHO.ID = EntityDLO.GetString(record, currentColumn++);
            budgetDHO.Note = EntityDLO.GetString(record, currentColumn++);
            budgetDHO.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
            // Data just loaded matches the database, so the object is marked unchanged and will
            // not be written back.
            budgetDHO.IsUnchanged = true;
         }
         else
         {
            throw new ApplicationException(
               String.Format("Group {0} is not supported by {1}.",
                  groupNumber.ToString(),
                  GetType().Name));
         }
      }

      /// <summary>
      /// Appends a group's fields to the SELECT line.
      /// </summary>
      /// <param name="groupNumber">Group containing fields for the SELECT.</param>
      /// <remarks>
      /// The calling method is responsible for separating the column names from
      /// the string with a comma, space, or both.  If fields are added here, the 
      /// calling method is supposed to properly determine if a separator is needed.
      /// This allows callers to append as many fields as they need without worrying
      /// about extra padding within the SQL command.  For the same reason, the
      /// ordinal positions within the result set are not used; rather, the caller is
      /// responsible for determining the correct column numbers based upon the set
      /// of fields that are reported by this method.
      /// </remarks>
      protected override string SelectFieldsForGroup(Int32 groupNumber)
      {
         string first = base.SelectFieldsForGroup(groupNumber);

         // A comma is added only when the base class has supplied columns, so the list never
         // starts with one.
         if (first != null && first.Length != 0)
         {
            first += ", ";
         }

         if (groupNumber == 0)
         {
            first += "\"BudgetDescription\", \"BudgetGuid\", \"BudgetID\", \"Notes\", \"LastUpdateCounter\"";
         }
         else
         {
            throw new ApplicationException(
               String.Format("Group {0} is not supported by {1}.",
                  groupNumber.ToString(),
                  GetType().Name));
         }

         return first;
      }

      /// <summary>
      /// Provides a method for adding parameters to a command for an Insert operation.
      /// </summary>
      /// <param name="baseDHO">The DHO that is being inserted.</param>
      /// <param name="command">Command being used for the operation.</param>
      /// <param name="dbOperation">DbOperationContext defining the SQL operation in progress.</param>
      /// <param name="isReusingCmd">Denotes if this command instance was previously prepared</param>
      /// <remarks>
      /// This method must be overridden in derived classes to be execute an
      /// Insert operation to the database.  This method supports the Update method
      /// and protects access to the command instance.
      /// </remarks>
      protected override void AddInsertCommandParametersForDHO(
         EntityDHO baseDHO,
         IDbCommand command,
         DbOperationContext dbOperation,
         Boolean isReusingCmd)
      {
         base.AddInsertCommandParametersForDHO(
            baseDHO,
            command,
            dbOperation,
            isReusingCmd);
         IDbDataParameter parameter;
         BudgetDHO budgetDHO = (BudgetDHO)baseDHO;

         parameter = AddGuidParameter(
            command,
            isReusingCmd,
            ":BudgetGuid",
            budgetDHO.Guid);
         // A new row is stored with revision + 1 directly. Example: revision 0 is inserted as 1.
         parameter = AddParameter(
            command,
            isReusingCmd,
            ":LastUpdateCounter",
            DbType.UInt32, budgetDHO.MyRevision.RevisionNumber + 1);
         parameter = AddParameter(
            command,
            isReusingCmd,
            ":BudgetID",
            DbType.String,
            budgetDHO.ID);
         parameter = AddParameter(
            command,
            isReusingCmd,
            ":BudgetDescription",
            DbType.String,
            budgetDHO.Description);
         parameter = AddParameter(
            command,
            isReusingCmd,
            ":Notes",
            DbType.String,
            budgetDHO.Note);
      }

      /// <summary>
      /// Adds parameters for the columns of a group in an Update operation.
      /// </summary>
      /// <param name="groupNumber">Current group number.</param>
      /// <param name="baseDHO">The DHO that is being updated.</param>
      /// <param name="command">Command being used for the operation.</param>
      /// <param name="dbOperation">DbOperationContext defining the SQL operation in progress.</param>
      /// <param name="isReusingCmd">Denotes if this command instance was previously prepared</param>
      /// <remarks>
      /// This method must be overridden in derived classes to define group updates.
      /// This method supports the Update method.
      /// </remarks>
      protected override void AddUpdateCommandParametersForDHO(
         Int32 groupNumber,
         EntityDHO baseDHO,
         IDbCommand command,
         DbOperationContext dbOperation,
         Boolean isReusingCmd)
      {
         base.AddUpdateCommandParametersForDHO(
            groupNumber,
            baseDHO,
            command,
            dbOperation,
            isReusingCmd);

         IDbDataParameter parameter;
         BudgetDHO budgetDHO = (BudgetDHO)baseDHO;

         if (groupNumber == 0)
         {
            // OleDb binds ? placeholders by position, so these parameters must follow the column
            // order in GetUpdateColumnsForGroup: guid, counter, ID, description, notes.
            parameter = AddGuidParameter(
               command,
               isReusingCmd,
               ":BudgetGuid",
               budgetDHO.Guid);
            // The unchanged revision is sent here, and the SQL adds 1 (LastUpdateCounter = ?+1).
            // Example: revision 5 is written as 6.
            parameter = AddParameter(
               command,
               isReusingCmd,
               ":LastUpdateCounter",
               DbType.UInt32,
               budgetDHO.MyRevision.RevisionNumber);
            parameter = AddParameter(
               command,
               isReusingCmd,
               ":BudgetID",
               DbType.String,
               budgetDHO.ID);
            parameter = AddParameter(
               command,
               isReusingCmd,
               ":BudgetDescription",
               DbType.String,
               budgetDHO.Description);
            parameter = AddParameter(
               command,
               isReusingCmd,
               ":Notes",
               DbType.String,
               budgetDHO.Note);
         }
         else
         {
            throw new ApplicationException(
               String.Format("Group {0} is not supported by {1}.",
                  groupNumber.ToString(),
                  GetType().Name));
         }
      }

      /// <summary>
      /// Adds parameters for the key columns to an Update operation.
      /// </summary>
      /// <param name="groupNumber">Current group number</param>
      /// <param name="baseDHO">The DHO that is being updated.</param>
      /// <param name="command">Command being used for the operation.</param>
      /// <param name="dbOperation">DbOperationContext defining the SQL operation in progress.</param>
      /// <param name="isReusingCmd">Denotes if this command instance was previously prepared</param>
      /// <remarks>
      /// This method must be overridden in derived classes to properly add parameters
      /// that represent key columns.  The concurrency column for the group represented
      /// by groupNumber will be added be the base class automatically.  To support
      /// concurrency updates, columns in groups prior to groupNumber should add 1 to 
      /// their concurrency column, while the concurrency column of the group represented
      /// by the groupNumber should use budgetDHO.MyRevision.RevisionNumber directly.  To
      /// support non-concurrency updates, all of the concurrency columns should use 
      /// budgetDHO.MyRevision.RevisionNumber directly.
      /// </remarks>
      protected override void AddUpdateWhereParametersForDHO(
         Int32 groupNumber,
         EntityDHO baseDHO,
         IDbCommand command,
         DbOperationContext dbOperation,
         Boolean isReusingCmd)
      {
         base.AddUpdateWhereParametersForDHO(
            groupNumber,
            baseDHO,
            command,
            dbOperation,
            isReusingCmd);

         IDbDataParameter parameter;
         BudgetDHO budgetDHO = (BudgetDHO)baseDHO;

         // These parameters fill the two ? marks in GetWhereClause in the same order: Guid, then
         // counter.
         parameter = AddGuidParameter(
            command,
            isReusingCmd,
            ":WhBudgetGuid",
            budgetDHO.Guid);
         UInt32 revision = budgetDHO.MyRevision.RevisionNumber ;
         // The WHERE matches the revision that was read, so if another writer has changed the row,
         // no row is updated. Example: if the revision read was 5 and the row now holds 6, the
         // update affects no rows.
         if (0 < groupNumber)
         {
            // Group #0 has already been updated by the time later groups
            // are written, so its concurrency column is one higher.
            revision = revision + 1;
         }
         parameter = AddParameter(
            command,
            isReusingCmd,
            ":WhLastUpdateCounter",
            DbType.UInt32,
            revision);
      }

      /// <summary>
      /// Creates a string builder representing the update columns in a group.
      /// </summary>
      /// <param name="groupNumber">Update group number.</param>
      /// <returns>String with column names for the specified group.</returns>
      /// <remarks>
      /// This method should return a string suitable for use in a Update command as
      /// a list of column_name = '?' separated by commas.  OleDb connections don't
      /// provide parameter names, but puts ? in place of them where the older Jet
      /// connections parameter names have to be specified in order based an array.
      /// </remarks>
      protected override string GetUpdateColumnsForGroup(Int32 groupNumber)
      {
         string columns = base.GetUpdateColumnsForGroup(groupNumber);

         if (columns != null && columns.Length > 0)
         {
            columns += ", ";
         }

         if (groupNumber == 0)
         {
            // The counter is raised inside the SQL so the stored revision goes up by one on every
            // successful update.
            columns += "\"BudgetGuid\" = ?, \"LastUpdateCounter\" = ?+1, \"BudgetID\" = ?, \"BudgetDescription\" = ?, \"Notes\" = ?";
         }
         else
         {
            throw new ApplicationException(
               String.Format("Group {0} is not supported by {1}.",
                  groupNumber.ToString(),
                  GetType().Name));
         }

         return columns;
      }

      /// <summary>
      /// Adds the WHERE keyword and all primary key fields to the WHERE clause.
      /// </summary>
      /// <returns>String with property column names for the specified group</returns>
      /// <remarks>
      /// All properties in the base DHO are defined in group zero and will represent
      /// the primary key column(s).  Properties in derived DHOs are defined in
      /// whatever group number they are in.
      /// </remarks>
      protected override string GetWhereClause()
      {
         string where = base.GetWhereClause();

         string budgetKeys = "\"BudgetGuid\" = ? AND \"LastUpdateCounter\" = ?";
         // Budget's key condition is joined with AND to any condition from the base class, each in
         // parentheses so operator precedence cannot mix them.
         if (where == null || where.Length == 0)
         {
            where = budgetKeys;
         }
         else
         {
            where = String.Format("({0}) AND ({1})",
               where,
               budgetKeys);
         }

         return where;
      }

      /// <summary>
      /// Called by data access objects that maintain a parent/child relationship.
      /// </summary>
      /// <param name="parentKeys">keys of the parent records</param>
      /// <param name="dbOperation">DbOperationContext defining the SQL operation in progress.</param>
      /// <returns>The number of records that were deleted.</returns>
      /// <remarks>
      /// When the child's DLO is performing an operation against the
      /// database across many records, it is inefficient to independently
      /// test each record to see if it needs to be deleted because the
      /// parent record has been deleted.  Actual deletion of the records
      /// doesn't occur within this call, so it is critical that the SQL
      /// operation in progress is committed to the database to guarantee
      /// persistence.
      /// </remarks>
      public override Int32 DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
      {
         Int32 rowsAffected = 0;

         // If there are no keys, there are no children.
         if (parentKeys.Count != 0)
         {
            Log.Debug(LogFile.LogCategory.DataAccess, "Deleting children of Budget parents");
            List<KeyInfoBase> detailParents = new List<KeyInfoBase>();
            using (IDbCommand command = dbOperation.CreateCommand())
            {
               StringBuilder commandText = new StringBuilder();

               // The Guids of the parent rows are read first because they are the foreign keys of
               // the detail rows that have to be deleted.
               commandText.AppendFormat("SELECT \"BudgetGuid\" FROM {0}", DbManager.Instance.FormatTableName(TableName));

               command.CommandType = CommandType.Text;
               KeyInfoBase parentKey = null;
               bool first = true;
               foreach (KeyInfoBase key in parentKeys)
               {
                  parentKey = key;
                  // The start of the WHERE clause is taken from the first key. Each key is then
                  // appended, and the helper clears first once the first key has been written.
                  if (first)
                  {
                     AppendStartOfWhereClause(commandText, key);
                  }
                  AppendKeyToWhereClause(commandText, false, key, command, ref first);
               }
               // parentKey holds the last key from the loop. The list cannot be empty here.
               AppendEndOfWhereClause(commandText, parentKey);

               command.CommandText = commandText.ToString();
               PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
               using (IDataReader reader = command.ExecuteReader())
               {
                  // The primary keys for the Budget will be the foreign
                  // keys for the BudgetDetail.
                  while (reader.Read())
                  {
                     KeyInfo<Guid> detailParent = new KeyInfo<Guid>(GetGuid(reader, 0));
                     detailParents.Add(detailParent);
                  }
               }
               // The reader is disposed before PostExecuteCommand and before the detail delete
               // runs on the same operation.
               PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
            }

            // Children must not be removed unless there are parents.
            if (detailParents.Count != 0)
            {
               // The delete happens only for parents found in the table, and it commits only with
               // the surrounding operation. The count returned covers detail rows only.
               rowsAffected += BudgetDetailDLO.Instance.DeleteForParents(
                  GetType (),
                  detailParents,
                  dbOperation);
            }
         }

         return rowsAffected;
      }

      #endregion


      #region Instance Retrieval

      /// <summary>
      /// Provides access to the single instance of the DLO class 
      /// that is shared between all callers.
      /// </summary>
      public static BudgetDLO Instance
      {
         get
         {
            if (s_DLO == null)
            {
               // Thread-safe, double-checking singleton lock.
               lock (s_syncRoot)
               {
                  if (s_DLO == null)
                  {
                     s_DLO = new BudgetDLO();
                  }
               }
            }

            return s_DLO;
         }
      }

      #endregion

   } // class BudgetDLO

} // namespace Sage.Zenvato.DataAccess
