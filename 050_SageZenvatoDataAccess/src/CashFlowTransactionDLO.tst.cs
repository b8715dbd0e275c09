using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data Access Layer object for CashFlowTransaction entities.
    /// </summary>
    public class CashFlowTransactionDLO : ZenvatoDLO
    {
		#region Singleton Instance

		/// <summary>
		/// The constructor is protected so that instances come from Instance, while derived DLOs
		/// can still be created.
		/// </summary>
		protected CashFlowTransactionDLO()
		{
		}

		public static CashFlowTransactionDLO Instance
		{
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating one. The field is volatile so other threads see the fully built
                // instance.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new CashFlowTransactionDLO();
                    }
                }
                return s_DLO;
            }
		}

		/// <summary>
		/// Singleton DLO instance.
		/// </summary>
		private static volatile CashFlowTransactionDLO s_DLO;
		private static object s_syncRoot = new object();
		#endregion

          #region Base Table Name

		public override string TableName
          {
              get { return "CashFlowTransaction";  }
          }
		#endregion
		#region Primary Key Columns

		/// <summary>
		/// Gets the names of the columns that are part of the primary key.
		/// </summary>
		/// <remarks>
		/// This must be a valid SQL list. The returned string will not be modified
		/// in the SQL command.
		/// </remarks>
		/// <value>The primary key columns.</value>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				// This must stay a valid SQL column list. DeleteForCashFlowParents places it into
				// its SELECT without changing it.
				return "CashFlowTransGuid";
			}
		}
		#endregion

        #region Static DLO Methods

        /// <summary>
        /// Create a new DHO of the type specified by this DLO.
        /// </summary>
        /// <remarks>
        /// Most derived DLO classes will override this to return a new instance of
        /// their specific DHO type.
        /// </remarks>
        /// <returns>A new DHO instance.</returns>
        public override EntityDHO CreateDHO()
        {
            return new CashFlowTransactionDHO();
        }

        /// <summary>
        /// Gets the database column (property) name that corresponds to a property enum value.
        /// </summary>
        /// <param name="value">A value of a Property enum defined by this (or a derived) class.</param>
        /// <returns>The properly formatted column name (e.g. with quotes or brackets).</returns>
        public override string ColumnNameFromEnum(Enum value)
        {
            switch ((PropertyEnums.CashFlowTransactionProperty)value)
            {
               case PropertyEnums.CashFlowTransactionProperty.CashFlowTransGuid: return "CashFlowTransGuid";
               case PropertyEnums.CashFlowTransactionProperty.CashFlowGuid: return "CashFlowGuid";
               case PropertyEnums.CashFlowTransactionProperty.PostOrder: return "PostOrder";
               case PropertyEnums.CashFlowTransactionProperty.RowNumber: return "RowNumber";
               case PropertyEnums.CashFlowTransactionProperty.TransactionType: return "TransactionType";
               case PropertyEnums.CashFlowTransactionProperty.TransactionTypeEx: return "TransactionTypeEx";
               case PropertyEnums.CashFlowTransactionProperty.TransactionID: return "TransactionID";
               case PropertyEnums.CashFlowTransactionProperty.TransactionNumber: return "TransactionNumber";
               case PropertyEnums.CashFlowTransactionProperty.TransactionDescr: return "TransactionDescr";
               case PropertyEnums.CashFlowTransactionProperty.TransactionAmount: return "TransactionAmount";
               case PropertyEnums.CashFlowTransactionProperty.TransactionDate: return "TransactionDate";
               case PropertyEnums.CashFlowTransactionProperty.OriginalAmount: return "OriginalAmount";
               case PropertyEnums.CashFlowTransactionProperty.OriginalDate: return "OriginalDate";
               case PropertyEnums.CashFlowTransactionProperty.Include: return "bInclude";
            }
            // Unmapped enum values return null. The cast above only reinterprets the value and
            // does not check it.
            return null;
        }

        /// <summary>
        /// Gets the database column (property) name that corresponds to a DHO property name.
        /// </summary>
        /// <param name="propertyName">A valid Property name defined by the DHO class.</param>
        /// <returns>The properly formatted column name (e.g. with quotes or brackets).</returns>
        public override string ColumnNameFromProperty(string propertyName)
        {
            switch (propertyName)
            {
		   case "CashFlowTransGuid": return "CashFlowTransGuid";
		   // The property name is spelled "CashflowGuid", to match the DHO member, while the
		   // column is "CashFlowGuid".
		   case "CashflowGuid": return "CashFlowGuid";
		   case "PostOrder": return "PostOrder";
		   case "RowNumber": return "RowNumber";
		   case "TransactionType": return "TransactionType";
		   case "TransactionTypeEx": return "TransactionTypeEx";
		   case "TransactionID": return "TransactionID";
		   case "TransactionNumber": return "TransactionNumber";
		   // The DHO property TransactionDescription is stored in the shorter column
		   // TransactionDescr.
		   case "TransactionDescription": return "TransactionDescr";
		   case "TransactionAmount": return "TransactionAmount";
		   case "TransactionDate": return "TransactionDate";
		   case "OriginalAmount": return "OriginalAmount";
		   case "OriginalDate": return "OriginalDate";
		   case "Include": return "bInclude";
            }
            // Unknown names return null rather than throwing. Callers must handle the missing
            // column.
            return null;
        }

        #endregion

        #region Command Builders

        /// <summary>
        /// Appends the value into the command using the provided information.
        /// </summary>
        /// <param name="command">The command to update.</param>
        /// <param name="parameterName">The name to use for the parameter.</param>
        /// <param name="sortOrder">The sort order, indicating the field for this parameter.</param>
        /// <param name="dho">The DHO to source the value from.</param>
        /// <returns>The parameter that was just added to the command.</returns>
        protected override System.Data.IDbDataParameter AppendValueParameter(System.Data.IDbCommand command,
            string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // A DHO of any other type throws InvalidCastException here.
            CashFlowTransactionDHO cashFlowTransactionDHO = (CashFlowTransactionDHO)dho;

            System.Data.IDbDataParameter parameter = command.CreateParameter();
            switch ((PropertyEnums.CashFlowTransactionProperty)sortOrder.Property)
            {
                case PropertyEnums.CashFlowTransactionProperty.CashFlowTransGuid:
                {
                    parameter.Value = cashFlowTransactionDHO.CashFlowTransGuid.ToByteArray();
                    // Both Guid columns are sent as 16-byte values.
                    parameter.DbType = System.Data.DbType.Binary;
					parameter.Size = 16;
                }
                break;
                case PropertyEnums.CashFlowTransactionProperty.CashFlowGuid:
                {
                    parameter.Value = cashFlowTransactionDHO.CashflowGuid.ToByteArray();
                    parameter.DbType = System.Data.DbType.Binary;
					parameter.Size = 16;
                }
                break;
               case PropertyEnums.CashFlowTransactionProperty.PostOrder:
               {
                   parameter.Value = cashFlowTransactionDHO.PostOrder;
                   parameter.DbType = System.Data.DbType.Int32;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.RowNumber:
               {
                   parameter.Value = cashFlowTransactionDHO.RowNumber;
                   parameter.DbType = System.Data.DbType.Int32;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionType:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionType;
                   parameter.DbType = System.Data.DbType.UInt32;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionTypeEx:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionTypeEx;
                   parameter.DbType = System.Data.DbType.UInt32;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionID:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionID;
                   parameter.DbType = System.Data.DbType.String;
					parameter.Size = 30;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionNumber:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionNumber;
                   parameter.DbType = System.Data.DbType.String;
					parameter.Size = 30;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionDescr:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionDescription;
                   parameter.DbType = System.Data.DbType.String;
					parameter.Size = 50;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionAmount:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionAmount;
                   parameter.DbType = System.Data.DbType.Decimal;
                   parameter.Precision = 39;
                   parameter.Scale = 19;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.TransactionDate:
               {
                   parameter.Value = cashFlowTransactionDHO.TransactionDate;
                   parameter.DbType = System.Data.DbType.Date;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.OriginalAmount:
               {
                   parameter.Value = cashFlowTransactionDHO.OriginalAmount;
                   parameter.DbType = System.Data.DbType.Decimal;
                   parameter.Precision = 39;
                   parameter.Scale = 19;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.OriginalDate:
               {
                   parameter.Value = cashFlowTransactionDHO.OriginalDate;
                   parameter.DbType = System.Data.DbType.Date;
               }
               break;
               case PropertyEnums.CashFlowTransactionProperty.Include:
               {
                   parameter.Value = cashFlowTransactionDHO.Include;
                   parameter.DbType = System.Data.DbType.Byte;
               }
               break;
               default:
               {
                    // Every property in the enum must have a case here. Otherwise building a
                    // parameter for it fails at run time.
                    throw new InvalidCastException("Unknown property given.");
               }
            }
			
            // The name is set after the switch so it applies to every case. An unknown property
            // never reaches this point.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);

            return parameter;
        }

        /// <summary>
        /// Given a key, lookup the key column names that should be used for the Database
        /// operation.
        /// </summary>
        /// <param name="key">The key to lookup key names for.</param>
        /// <returns></returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columnNames;

            // Only Guid keys map to the single primary-key column. Any other key type is logged
            // and rejected.
            if (key is KeyInfo<Guid>)
            {
                columnNames = new string[]{
		        "CashFlowTransGuid"};
            }
            else
            {
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for CashFlowTransaction");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnNames;
        }

        /// <summary>
        /// Fill a selected property from a <see cref="System.Data.IDataRecord"/> into a CashFlowTransactionDHO.
        /// </summary>
        /// <param name="groupNumber">The group we are getting data for.</param>
        /// <param name="record">The record to read from.</param>
        /// <param name="baseDHO">The isntance of the DHO class to fill with data.</param>
        /// <param name="currentColumn">The offset into the record to start reading from.  It will be updated as the reading is performed.</param>
        protected override void FillDHOFromReader(int groupNumber, System.Data.IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // Pass the call to the base class in case it handles some of the needed properties.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            
            // The reads below must follow the exact column order of SelectFieldsForGroup for group
            // 0. Each read moves currentColumn forward by one, so inserting a column in one place
            // only shifts every later field.
            CashFlowTransactionDHO cashFlowTransactionDHO = (CashFlowTransactionDHO)baseDHO;

            switch (groupNumber)
            {
                case 0: //  Default group
                {  
				    cashFlowTransactionDHO.CashFlowTransGuid = GetGuid(record, currentColumn++);
				    cashFlowTransactionDHO.CashflowGuid = GetGuid(record, currentColumn++);
				    // Values read as Int32 are cast back to uint, which reverses the cast made
				    // when writing.
				    cashFlowTransactionDHO.PostOrder = (uint)GetInt32(record, currentColumn++);
				    cashFlowTransactionDHO.RowNumber = (uint)GetInt32(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionType = GetUInt32(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionTypeEx = GetUInt32(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionID = GetString(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionNumber = GetString(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionDescription = GetString(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionAmount = GetDecimal(record, currentColumn++);
				    cashFlowTransactionDHO.TransactionDate = GetDateTime(record, currentColumn++);
				    cashFlowTransactionDHO.OriginalAmount = GetDecimal(record, currentColumn++);
				    cashFlowTransactionDHO.OriginalDate = GetDateTime(record, currentColumn++);
				    cashFlowTransactionDHO.Include = GetBooleanByte(record, currentColumn++);

                }
                break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            // A freshly loaded record is marked unchanged so that it is not treated as modified
            // and written back.
            cashFlowTransactionDHO.IsUnchanged = true;
        }
        /// <summary>
        /// Retrieve the set of fields to use during a Select.
        /// </summary>
        /// <remarks>
        /// <para>If a derived class needs to add to the base class list of fields to select
        /// they should call the base class's method than add to the returned string.</para>
        /// <para>Derived classes are encouraged to use a different base column name for the
        /// different select groups.</para>
        /// </remarks>
        /// <returns>The list of fields to select, comma seperated.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base fields come first, then a comma separator, but only when the base returned
            // something, so the list never starts with a comma.
            string fields = base.SelectFieldsForGroup(groupNumber);

			if ((fields != null) && (fields.Length > 0))
				fields += ", ";

            switch (groupNumber)
            {
                case 0:
                {
					// The column names are double-quoted. "bInclude" is the stored name of the
					// Include property.
					fields += @"""CashFlowTransGuid"", ""CashFlowGuid"", ""PostOrder"", ""RowNumber"", ""TransactionType"", ""TransactionTypeEx"", ""TransactionID"", ""TransactionNumber"", ""TransactionDescr"", ""TransactionAmount"", ""TransactionDate"", ""OriginalAmount"", ""OriginalDate"", ""bInclude""";

                }
                break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return fields;
		}


        /// <summary>
        /// The order must match the column list the insert statement is built from, because the
        /// markers are positional. Base parameters come first.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            CashFlowTransactionDHO cashFlowTransaction = (CashFlowTransactionDHO)baseDHO;
            System.Data.IDbDataParameter parameter;

			parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowTransGuid", cashFlowTransaction.CashFlowTransGuid);
			parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowGuid", cashFlowTransaction.CashflowGuid);
			// PostOrder and RowNumber are uint in memory but Int32 in storage. An unchecked cast
			// turns a value above 2147483647 into a negative number, for example 2147483648
			// becomes -2147483648.
			parameter = AddParameter(command, isReusingCmd, ":PostOrder", System.Data.DbType.Int32, (int)cashFlowTransaction.PostOrder);
			parameter = AddParameter(command, isReusingCmd, ":RowNumber", System.Data.DbType.Int32, (int)cashFlowTransaction.RowNumber);
			parameter = AddParameter(command, isReusingCmd, ":TransactionType", System.Data.DbType.UInt32, cashFlowTransaction.TransactionType);
			parameter = AddParameter(command, isReusingCmd, ":TransactionTypeEx", System.Data.DbType.UInt32, cashFlowTransaction.TransactionTypeEx);
			parameter = AddParameter(command, isReusingCmd, ":TransactionID", System.Data.DbType.String, cashFlowTransaction.TransactionID);
			parameter = AddParameter(command, isReusingCmd, ":TransactionNumber", System.Data.DbType.String, cashFlowTransaction.TransactionNumber);
			parameter = AddParameter(command, isReusingCmd, ":TransactionDescr", System.Data.DbType.String, cashFlowTransaction.TransactionDescription);
			// Precision 39 and scale 19 also appear for OriginalAmount and in the update and
			// value-parameter paths. All of them must change together.
			parameter = AddParameter(command, isReusingCmd, ":TransactionAmount", System.Data.DbType.Decimal, cashFlowTransaction.TransactionAmount);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":TransactionDate", System.Data.DbType.Date, cashFlowTransaction.TransactionDate);
			parameter = AddParameter(command, isReusingCmd, ":OriginalAmount", System.Data.DbType.Decimal, cashFlowTransaction.OriginalAmount);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":OriginalDate", System.Data.DbType.Date, cashFlowTransaction.OriginalDate);
			parameter = AddParameter(command, isReusingCmd, ":bInclude", System.Data.DbType.Byte, cashFlowTransaction.Include);
        }


        /// <summary>
        /// Parameters bind to the "?" markers by position. They must be added in exactly the column
        /// order of GetUpdateColumnsForGroup, after whatever the base class adds.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            CashFlowTransactionDHO cashFlowTransaction = (CashFlowTransactionDHO)baseDHO;
            System.Data.IDbDataParameter parameter;

            switch (groupNumber)
            {
                case 0: //  Default group
                {
					parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowTransGuid", cashFlowTransaction.CashFlowTransGuid);
					parameter = AddGuidParameter(command, isReusingCmd, ":CashFlowGuid", cashFlowTransaction.CashflowGuid);
					parameter = AddParameter(command, isReusingCmd, ":PostOrder", System.Data.DbType.Int32, (int)cashFlowTransaction.PostOrder);
					parameter = AddParameter(command, isReusingCmd, ":RowNumber", System.Data.DbType.Int32, (int)cashFlowTransaction.RowNumber);
					parameter = AddParameter(command, isReusingCmd, ":TransactionType", System.Data.DbType.UInt32, cashFlowTransaction.TransactionType);
					parameter = AddParameter(command, isReusingCmd, ":TransactionTypeEx", System.Data.DbType.UInt32, cashFlowTransaction.TransactionTypeEx);
					parameter = AddParameter(command, isReusingCmd, ":TransactionID", System.Data.DbType.String, cashFlowTransaction.TransactionID);
					parameter = AddParameter(command, isReusingCmd, ":TransactionNumber", System.Data.DbType.String, cashFlowTransaction.TransactionNumber);
					parameter = AddParameter(command, isReusingCmd, ":TransactionDescr", System.Data.DbType.String, cashFlowTransaction.TransactionDescription);
					parameter = AddParameter(command, isReusingCmd, ":TransactionAmount", System.Data.DbType.Decimal, cashFlowTransaction.TransactionAmount);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":TransactionDate", System.Data.DbType.Date, cashFlowTransaction.TransactionDate);
					parameter = AddParameter(command, isReusingCmd, ":OriginalAmount", System.Data.DbType.Decimal, cashFlowTransaction.OriginalAmount);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":OriginalDate", System.Data.DbType.Date, cashFlowTransaction.OriginalDate);
					parameter = AddParameter(command, isReusingCmd, ":bInclude", System.Data.DbType.Byte, cashFlowTransaction.Include);
                }
                break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }
        }


        /// <summary>
        /// This is added after the SET parameters, so it binds to the trailing "?" of the WHERE
        /// clause built in GetWhereClause.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, System.Data.IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            CashFlowTransactionDHO cashFlowTransaction = (CashFlowTransactionDHO)baseDHO;
            System.Data.IDbDataParameter parameter;

			parameter = AddGuidParameter(command, isReusingCmd, ":WhCashFlowTransGuid", cashFlowTransaction.CashFlowTransGuid);
        }


        /// <summary>
        /// Retrieves the column names to use during an update.
        /// </summary>
        /// <remarks>
        /// Derived classes are encouraged to use a different column name for the
        /// different groups.
        /// </remarks>
        /// <param name="groupNumber">The group to Get columns for.</param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            // The comma is added only after a non-empty base list, as in SelectFieldsForGroup.
            string fields = base.GetUpdateColumnsForGroup(groupNumber);

			if ((fields != null) && (fields.Length > 0))
				fields += ", ";

            switch (groupNumber)
            {
                case 0: // Default Columns
                {
					// The order here is the binding order for AddUpdateCommandParametersForDHO.
					// Reordering either one without the other writes values into the wrong
					// columns.
					fields += @"""CashFlowTransGuid"" = ?, ""CashFlowGuid"" = ?, ""PostOrder"" = ?, ""RowNumber"" = ?, ""TransactionType"" = ?, ""TransactionTypeEx"" = ?, ""TransactionID"" = ?, ""TransactionNumber"" = ?, ""TransactionDescr"" = ?, ""TransactionAmount"" = ?, ""TransactionDate"" = ?, ""OriginalAmount"" = ?, ""OriginalDate"" = ?, ""bInclude"" = ?";
                }
                break;
                default:
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
            }

            return fields;
        }


        /// <summary>
        /// Constructs the keyed Where clause for the Select.
        /// </summary>
        /// <remarks>This is used by the Get when only a keyed is provided.</remarks>
        /// <returns>
        /// A <see cref="T:System.String"/>Where clause.
        /// </returns>
        protected override string GetWhereClause()
        {
            // The key condition is ANDed with any base condition. Each side is wrapped in
            // parentheses so an OR inside the base clause cannot change the meaning.
            string whereClause = base.GetWhereClause();
            string newClause = @"""CashFlowTransGuid"" = ?";

            if ((whereClause == null) || (whereClause.Length == 0))
                whereClause = newClause;
            else
                whereClause = string.Format("({0}) AND ({1})", whereClause, newClause);

            return whereClause;
        }
        #endregion

        #region Relationship Resolution

        /// <summary>
        /// Resolve relationships between parent and child DHO entities.
        /// </summary>
        /// <param name="parent">The DHO to get ID values from.</param>
        /// <param name="child">The DHO to get set ID values in.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // Check for the types
            CashFlowTransactionDHO cashFlowTransactionDHO = (CashFlowTransactionDHO)child;

            // When the parent is a CashFlowDHO, the child is tied to it by copying the parent's
            // guid. Any other parent is left to the base class.
            if (parent is CashFlowDHO)
            {
                CashFlowDHO cashflowDHO = parent as CashFlowDHO;
                cashFlowTransactionDHO.CashflowGuid = cashflowDHO.CashflowGuid;
            }
            else
                base.ResolveParentRelationships(parent, child);
        }
        #endregion

        #region Delete for Parents

        /// <summary>
        /// Delete all entities for the given set of parents.
        /// </summary>
        /// <param name="parentKeys">The keys of the parents to delete entries for.</param>
        /// <param name="dbOperation">The object used to access the database.</param>
        /// <returns>
        /// The number of rows affected, or -1 if the provider cannot tell.
        /// </returns>
        public override int DeleteForParents(Type parentDLOType, System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            int rowsAffected = 0;
            // An empty key list returns 0 without touching the database or checking the parent
            // type.
            if (parentKeys.Count > 0)
            {
                // Subclasses of CashFlowDLO are treated the same as CashFlowDLO. Any other parent
                // type throws only when keys were given.
                if ((parentDLOType == typeof(CashFlowDLO)) || parentDLOType.IsSubclassOf(typeof(CashFlowDLO)))
                {
                    rowsAffected = DeleteForCashFlowParents(parentKeys, dbOperation);
                }
                else
                    throw new InvalidOperationException("Trying to delete cashFlowTransactions for unknown parent type.");
            }
            return rowsAffected;
        }

        /// <summary>
        /// Delete all entries for the given set of CashFlow parents.
        /// </summary>
        /// <param name="parentKeys">The keys of the parents to delete entries for.</param>
        /// <param name="dbOperation">The object used to access the database.</param>
        /// <returns>The count of rows deleted.</returns>
        protected int DeleteForCashFlowParents(System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.DataAccess, "Deleting cashFlowTransactions for CashFlow parents");
           
            System.Collections.Generic.List<KeyInfoBase> delKeys = new System.Collections.Generic.List<KeyInfoBase>();
            int rowsAffected = 0;

            // Both the SELECT and the DELETE run on this one command, so they share the same WHERE
            // text and the same ":whN" parameters built in the loop below.
            using (System.Data.IDbCommand deleteCommand = dbOperation.CreateCommand())
            {
                deleteCommand.CommandType = System.Data.CommandType.Text;

                DbManager manager = DbManager.Instance;
                System.Text.StringBuilder bulkWhereClause = new System.Text.StringBuilder();

                // Each parent adds one "?" and one parameter, in the same order, because the
                // placeholders are positional. For three parents the clause reads:
                // "CashFlowGuid"=? OR ( "CashFlowGuid"=?) OR ( "CashFlowGuid"=?), with parameters
                // :wh0, :wh1 and :wh2.
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    // Only Guid parent keys are accepted here. Any other key type throws
                    // InvalidCastException before any SQL runs.
                    KeyInfo<Guid> parentKey = (KeyInfo<Guid>)parentKeys[i];

                    if (i != 0) bulkWhereClause.Append(" OR (");
                    string parameter = string.Format(":wh{0}", i.ToString());
                    bulkWhereClause.AppendFormat(" {0}=?", manager.FormatIdentifier("CashFlowGuid"));
                    AddGuidParameter(deleteCommand, false, parameter, parentKey.Key);
                    if (i != 0) bulkWhereClause.Append(")");
                }

                // The transaction keys are read before anything is deleted. Once the rows are
                // gone, their dependents can no longer be found through CashFlowGuid.
                deleteCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, manager.FormatTableName(TableName), bulkWhereClause);

                using (System.Data.IDataReader reader = deleteCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(reader);
                        delKeys.Add(key);
                    }
                }

                // Dependent rows are deleted before the transactions themselves. The count
                // returned from here becomes the starting value of rowsAffected.
                rowsAffected = DeleteChildrenOf(delKeys, dbOperation);

                // Only the command text changes. The parameters from the SELECT stay on the
                // command and still line up with the reused WHERE clause.
                deleteCommand.CommandText = string.Format("DELETE FROM {0} WHERE {1}", manager.FormatTableName(TableName), bulkWhereClause);
                Log.DebugFormat(LogFile.LogCategory.Verbose, "Deleting cashFlowTransactions: {0}", Sage.DALRONO.RALNONO.Framework.Common.Helpers.DumpCommandAndParameters(deleteCommand));
                int deleteRows = deleteCommand.ExecuteNonQuery();

                // record to changelog
                if (deleteRows > 0 && DbInstances.ChangesetRecorder != null)
                {
                    // The recorder receives the DELETE command itself, with its text and
                    // parameters, and is only called when at least one row was removed.
                    DbInstances.ChangesetRecorder.CaptureChangeset(deleteCommand, TableName, dbOperation);
                }

                // The total counts the dependent rows plus the transaction rows.
                rowsAffected += deleteRows;
            }

            Log.DebugFormat(LogFile.LogCategory.DataAccess, "Deleted {0} cashFlowTransactions.", rowsAffected.ToString());
            return rowsAffected;
        }

        #endregion

	}
}
