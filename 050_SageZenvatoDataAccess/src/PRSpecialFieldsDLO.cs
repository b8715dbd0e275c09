namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;

	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataTypes.PropertyEnums;

	/// <summary>
	/// Provides data access services for ACS. This class will get and set PRSpecialFieldsDHO objects to a 
	/// PRSpecialFields database.  Handles loading and saving of PRSpecialFieldsDHO objects.
	/// </summary>
	/// <remarks>
	/// <para>You should not create instances of this class directly. You can obtaining instances of this
	/// class from the DLOAdapter class.</para>
	/// <para>This class is a singleton and should never be instantiated without using the
	/// <see cref="Instance"/> property.</para>
	/// <para>Because this class is a singleton, any class level variables are shared between all classes
	/// that use this instance.</para>
	/// </remarks>
	/// <seealso cref="PRSpecialFieldsDHO"/>
	/// <seealso cref="DLOAdapter"/>
	public class PRSpecialFieldsDLO : ZenvatoDLO
	{
		#region Constructors
		/// <summary>
		/// Creates a new instance of the <see cref="PRSpecialFieldsDLO"/> class.
		/// </summary>
		/// <remarks>Protected since this is a singleton.</remarks>
		protected PRSpecialFieldsDLO()
		{
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Gets the list of tables and views to be used when performing select operations.
		/// </summary>
		/// <value>The query names.</value>
		public override string TableName
		{
			get
			{
				return "PRSpecialFields";
			}
		}
	
		/// <summary>
		/// Gets a comma delimited list of columns that make up the primary key for this table.
		/// </summary>
		/// <value>A list of columns names that compose the primary key of the table.</value>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				return "RecordNumber";
			}
		}
	
		/// <summary>
		/// Allows the CreateDHO method to be overridden so the proper kind of DHO can be created.
		/// </summary>
		/// <returns>A new EntityDHO derived from a DLO class type.</returns>
		public override EntityDHO CreateDHO()
		{
			return new PRSpecialFieldsDHO();
		}
	
		/// <summary>
		/// Constructs a key object from a data reader or dataset.  When overridding, you should always pass
		/// the actual column values to the constructor of the key, as opposed to letting the key load them
		/// itself.
		/// </summary>
		/// <param name="reader">
		/// The database reader or dataset to read the data from.  The reader should be positioned on the
		/// record used to construct the key.  Typically, this reader was executed with a command returned by
		/// <see cref="EntityDLO.SelectCommand(Int32, EntityKeyedQuery, DbOperationContext)"/> when a SELECT statement is used.
		/// </param>
		/// <returns>The key object.</returns>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			int key;
	
			// The key is read from column 0, so any SELECT passed here must list RecordNumber
			// first, as SelectFieldsForGroup and the child-key query in DeleteForEmployeeParents
			// both do.
			key = GetInt32(reader, 0);
			return new KeyInfo<int>(key);
		}
	
		/// <summary>
		/// Gets the name of the column for a specified enum that corresponds to a property with any order of
		/// letters.
		/// </summary>
		/// <param name="value">The unordered property enum.</param>
		/// <returns>The column name or null if the property is unknown.</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
	
			// Any PRSpecialFieldsProperty value not listed below leaves columnName null, which
			// callers receive as "unknown property".
			switch ((PRSpecialFieldsProperty)value)
			{
				case PRSpecialFieldsProperty.RecordNumber:
				{
					columnName = "RecordNumber";
					break;
				}
			
				case PRSpecialFieldsProperty.PRSpecialFieldNum:
				{
					columnName = "PRSpecialFieldNum";
					break;
				}
			
				case PRSpecialFieldsProperty.Allowances:
				{
					columnName = "Allowances";
					break;
				}
			
				case PRSpecialFieldsProperty.AddlWithholding:
				{
					columnName = "AddlWithholding";
					break;
				}
			
				case PRSpecialFieldsProperty.EmployeeGUID:
				{
					columnName = "EmployeeGUID";
					break;
				}
			
				case PRSpecialFieldsProperty.LastUpdateCounter:
				{
					columnName = "LastUpdateCounter";
					break;
				}
			}
	
			return columnName;
		}
	
		/// <summary>
		/// Gets the name of the column for a specified entity property.
		/// </summary>
		/// <param name="propertyName">The property to find the column name for.</param>
		/// <returns>The column name or null if the property is unknown.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			
			// These names must stay in step with ColumnNameFromEnum and with the DHO property
			// names; an unmatched name returns null.
			switch (propertyName)
			{
				case "RecordNumber":
					{
						columnName = "RecordNumber";
						break;
					}
					
				case "PRSpecialFieldNum":
					{
						columnName = "PRSpecialFieldNum";
						break;
					}
					
				case "Allowances":
					{
						columnName = "Allowances";
						break;
					}
					
				case "AddlWithholding":
					{
						columnName = "AddlWithholding";
						break;
					}
					
				case "EmployeeGUID":
					{
						columnName = "EmployeeGUID";
						break;
					}
					
				case "LastUpdateCounter":
					{
						columnName = "LastUpdateCounter";
						break;
					}
			}
			
			return columnName;
		}
		
		/// <summary>
		/// Adds a parameter to the specified dbCommand for a sort order property.
		/// </summary>
		/// <param name="command">The database command.</param>
		/// <param name="parameterName">The name for the parameter.</param>
		/// <param name="sortOrder">The sort order whose value is needed.</param>
		/// <param name="dho">The dho to get the property value from.</param>
		/// <returns>
		/// The database parameter.  This is used to support operations that require processing the parameters
		/// (such as OUTPUT type parameters in Oracle).
		/// </returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName,
			PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The cast throws InvalidCastException if a DHO of another type is passed in.
			PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			
			switch ((PRSpecialFieldsProperty)sortOrder.Property)
			{
				case PRSpecialFieldsProperty.RecordNumber:
				{
					parameter.Value = pRSpecialFieldsDho.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;
				}
				
				case PRSpecialFieldsProperty.PRSpecialFieldNum:
				{
					parameter.Value = pRSpecialFieldsDho.PRSpecialFieldNum;
					parameter.DbType = DbType.Int32;
					break;
				}
				
				case PRSpecialFieldsProperty.Allowances:
				{
					parameter.Value = pRSpecialFieldsDho.Allowances;
					parameter.DbType = DbType.Int32;
					break;
				}
				
				case PRSpecialFieldsProperty.AddlWithholding:
				{
					parameter.Value = pRSpecialFieldsDho.AddlWithholding;
					parameter.DbType = DbType.Decimal;
					// Precision 39 and scale 19 are also used for the insert and update
					// parameters, so a value bound here is typed the same way as a stored one.
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				}
				
				case PRSpecialFieldsProperty.EmployeeGUID:
				{
					parameter.Value = pRSpecialFieldsDho.EmployeeGUID.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				}
				
				case PRSpecialFieldsProperty.LastUpdateCounter:
				{
					parameter.Value = pRSpecialFieldsDho.LastUpdateCounter;
					parameter.DbType = DbType.UInt32;
					break;
				}
				
				// An unmapped property throws instead of adding an untyped parameter to the
				// command.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			
			return parameter;
		}
		
		/// <summary>
		/// Gets the where clause for lookup queries.  This list of columns pertains to the key that uniquely
		/// identifies this kind of DHO.
		/// </summary>
		/// <param name="key">The key that needs its columns resolved.</param>
		/// <returns>A list of columns that compose the key.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columns = null;
			
			// Only the single int RecordNumber key is accepted; any other key type is logged and
			// rejected.
			if (key is KeyInfo<int>)
			{
				columns = new string[1] { "RecordNumber" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Data, "Bad key type given for PRSpecialFields");
				throw new ArgumentException("Unknown key type", "key");
			}
			
			return columns;
		}
	
		/// <summary>
		/// Allows subclasses to perform additional operations after a command is prepared and executed.
		/// </summary>
		/// <param name="operation">The kind of command executed.</param>
		/// <param name="dho">The DHO that is being processed.</param>
		/// <param name="groupNumber">
		/// The group being processed.  Not valid on <see cref="DbOperationType.Insert"/> operations.
		/// </param>
		/// <param name="dbOperation">The transaction and command wrapper for the operation.</param>
		/// <param name="command">The actual command being processed.</param>
		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber,
			DbOperationContext dbOperation, IDbCommand command)
		{
			// The base class runs first, and the generated key is then copied back only for
			// inserts.
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			
			if (operation == DbOperationType.Insert)
			{	
				// Get auto-increment columns
				PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)dho;
				
				// Only group 0 is inserted, so later groups never carry a new RecordNumber.
				if (groupNumber == 0)
				{
					// Only a DHO still flagged as added takes the generated number, so an existing
					// RecordNumber is never overwritten.
					if (pRSpecialFieldsDho.IsAdded)
					{
						// This assumes the first parameter on the command is the :RecordNumber
						// output added in AddInsertCommandParametersForDHO.
						IDbDataParameter idParameter = command.Parameters[0] as IDbDataParameter;
						
						if (idParameter != null)
						{
							pRSpecialFieldsDho.RecordNumber = Convert.ToInt32(idParameter.Value);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Allows subclasses to fill their data objects with other data based on the data from the reader.
		/// The base class implementation sets the <see cref="EntityDHO.IsUnchanged"/> property.
		/// </summary>
		/// <param name="groupNumber">The group number to fill from.</param>
		/// <param name="record">The data reader holding the current record.</param>
		/// <param name="baseDHO">The base data object to fill.</param>
		/// <param name="currentColumn">
		/// The current column being read from the reader.  This value will be exactly one more than
		/// the last column read from the reader.
		/// </param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO,
			ref int currentColumn)
		{
			// The base reads its own columns first and advances currentColumn, so the reads below
			// must follow the column order of SelectFieldsForGroup exactly.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			
			PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)baseDHO;
			
			if (groupNumber == 0)
			{
				pRSpecialFieldsDho.RecordNumber = GetInt32(record, currentColumn++);
				pRSpecialFieldsDho.PRSpecialFieldNum = GetInt32(record, currentColumn++);
				pRSpecialFieldsDho.Allowances = GetInt32(record, currentColumn++);
				pRSpecialFieldsDho.AddlWithholding = GetDecimal(record, currentColumn++);
				pRSpecialFieldsDho.EmployeeGUID = GetGuid(record, currentColumn++);
				// The column holds an unsigned value but the DHO holds an int. The unchecked cast
				// keeps the bits, so 4294967295 becomes -1, and the writes at 433 and 475 convert
				// it back.
				pRSpecialFieldsDho.LastUpdateCounter = unchecked((int)GetUInt32(record, currentColumn++));
				pRSpecialFieldsDho.IsUnchanged = true;
			}
			else
			{
				// Only group 0 exists for this table; any other group number throws.
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}
		
		/// <summary>
		/// Gets the list of fields to select for a particular group of this DHO.
		/// </summary>
		/// <param name="groupNumber">
		/// The group number that is being processed.  All fields for this group must be included in the
		/// returned string.
		/// </param>
		/// <returns>
		/// A valid SQL column list as in <c>recordID, name, age</c>.  Returns an empty string if no
		/// fields are found.
		/// </returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// Base columns come first and are joined with ", "; when the base returns nothing, no
			// leading comma is added.
			string fields = base.SelectFieldsForGroup(groupNumber);
			
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}
			
			if (groupNumber == 0)
			{
				// This column order must match the reads in FillDHOFromReader, and RecordNumber
				// must stay first for GetKeyFromReader.
				fields +=
						"\"RecordNumber\", " +
						"\"PRSpecialFieldNum\", " +
						"\"Allowances\", " +
						"\"AddlWithholding\", " +
						"\"EmployeeGUID\", " +
						"\"LastUpdateCounter\"";
			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			
			return fields;
		}
		
		/// <summary>
		/// Adds parameters for all the fields in the DHO that should be inserted.
		/// </summary>
		/// <param name="baseDHO">The data object holding the data.</param>
		/// <param name="command">The insert command to add parameters to.</param>
		/// <param name="dbOperation">The operation wrapper for the command.</param>
		/// <param name="isReusingCmd">Indicates if the command object is being reused.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, 
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters are added first, so the order of the parameters below must match the
			// insert's column order.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
				
			IDbDataParameter param;
			PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)baseDHO;
			
			// The 0 is only a placeholder. The direction is Output so PostExecuteCommand can read
			// the database-assigned RecordNumber back.
			param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			param.Direction = ParameterDirection.Output;

			param = AddParameter(command, isReusingCmd, ":PRSpecialFieldNum", DbType.Int32, pRSpecialFieldsDho.PRSpecialFieldNum);

			param = AddParameter(command, isReusingCmd, ":Allowances", DbType.Int32, pRSpecialFieldsDho.Allowances);

			param = AddParameter(command, isReusingCmd, ":AddlWithholding", DbType.Decimal, pRSpecialFieldsDho.AddlWithholding);
			param.Precision = 39;
			param.Scale = 19;

			param = AddGuidParameter(command, isReusingCmd, ":EmployeeGUID", pRSpecialFieldsDho.EmployeeGUID);

			// The unchecked cast reverses the one in FillDHOFromReader; for example, -1 is stored
			// as 4294967295.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, unchecked((uint)pRSpecialFieldsDho.LastUpdateCounter));
		}

		/// <summary>
		/// Add update command parameters for database update operations. This method should only be called
		/// by the <see cref="PerformUpdate(EntityDHO, bool, DbOperationContext, bool)"/> method.
		/// </summary>
		/// <param name="groupNumber">Group to be processed for the update operation.</param>
		/// <param name="baseDHO">DHO that holds data to be inserted.</param>
		/// <param name="command">Command object containing sql SET VALUES clause.</param>
		/// <param name="dbOperation">Update operation context.</param>
		/// <param name="isReusingCmd">Indicates if the command object is being reused.</param>
		/// <remarks>
		/// <b>Note:</b> When overriding this method, you must explicitly handle all expected group numbers and call the
		/// base implementation if you encounter an enexpected group.  This allows you to continue the redirection to other
		/// group handlers for inherited DHOs.
		/// <para></para>
		/// By default, it is normal that when a group is redirected to another group handler that no processing be done.
		/// Therefore it is very important for the base implementation to throw an exception if it reaches the end.
		/// </remarks>
		/// <seealso cref="AddUpdateWhereParametersForDHO(int, EntityDHO, IDbCommand, DbOperationContext, bool)"/>
		/// <seealso cref="GetUpdateColumnsForGroup"/>
		protected override void AddUpdateCommandParametersForDHO(
				int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The "?" placeholders are positional, so the parameters must be added in the same
			// order as the SET list in GetUpdateColumnsForGroup: base columns first, then these
			// five.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter param;
			PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)baseDHO;

			if (groupNumber == 0)
			{
				// RecordNumber is left out of the SET list because it is the key; it is bound only
				// in the WHERE clause.
				param = AddParameter(command, isReusingCmd, ":PRSpecialFieldNum", DbType.Int32, pRSpecialFieldsDho.PRSpecialFieldNum);

				param = AddParameter(command, isReusingCmd, ":Allowances", DbType.Int32, pRSpecialFieldsDho.Allowances);

				param = AddParameter(command, isReusingCmd, ":AddlWithholding", DbType.Decimal, pRSpecialFieldsDho.AddlWithholding);
				param.Precision = 39;
				param.Scale = 19;

				param = AddGuidParameter(command, isReusingCmd, ":EmployeeGUID", pRSpecialFieldsDho.EmployeeGUID);

				param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, unchecked((uint)pRSpecialFieldsDho.LastUpdateCounter));
			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}
	
		/// <summary>
		/// Add where clause command parameters for database operations. This method may be called for all database
		/// operations where WHERE clauses are used (e.g., SELECT, UPDATE, etc.). When overriding this method, you must
		/// explicitly handle all expected group numbers and call the base implementation if you encounter an
		/// enexpected group.  This allows you to continue the redirection to other group handlers for inherited DHOs.
		/// </summary>
		/// <param name="groupNumber">Group being processed.</param>
		/// <param name="baseDHO">DHO that holds data to be inserted.</param>
		/// <param name="command">Command object containing sql where clause.</param>
		/// <param name="dbOperation">Update operation context.</param>
		/// <param name="isReusingCmd">Indicates if the command object is being reused.</param>
		/// <remarks>
		/// <b>Note:</b> When overriding this method, you must explicitly handle all expected group numbers and call the
		/// base implementation if you encounter an enexpected group.  This allows you to continue the redirection to other
		/// group handlers for inherited DHOs.
		/// <para></para>
		/// By default, it is normal that when a group is redirected to another group handler that no processing be done.
		/// Therefore it is very important for the base implementation to throw an exception if it reaches the end.
		/// </remarks>
		/// <seealso cref="AddUpdateCommandParametersForDHO"/>
		/// <seealso cref="GetUpdateColumnsForGroup"/>
		protected override void AddUpdateWhereParametersForDHO(
				int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The WHERE parameters are added after the SET parameters, matching where their "?"
			// placeholders fall in the UPDATE statement.
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter param;
			PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)baseDHO;

			// This binds the "?" from GetWhereClause, which comes after any base where
			// placeholders.
			param = AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, pRSpecialFieldsDho.RecordNumber);
		}
	
		/// <summary>
		/// Gets the set of columns to use in an UPDATE SQL statement in a prepared command.
		/// </summary>
		/// <param name="groupNumber">Group that is being updated.</param>
		/// <returns>
		/// A valid comma delimited column update list.
		/// </returns>
		/// <seealso cref="AddUpdateCommandParametersForDHO(Int32, EntityDHO, IDbCommand, DbOperationContext, Boolean)"/>
		/// <seealso cref="AddUpdateWhereParametersForDHO(int, EntityDHO, IDbCommand, DbOperationContext, bool)"/>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// The joining rule is the same as in SelectFieldsForGroup; every column here needs a
			// matching parameter in AddUpdateCommandParametersForDHO.
			string fields = base.GetUpdateColumnsForGroup(groupNumber);
			
			if ((fields != null) && (fields.Length > 0))
			{
				fields += ", ";
			}
			
			if (groupNumber == 0)
			{
				fields +=
						"\"PRSpecialFieldNum\" = ?, " +
						"\"Allowances\" = ?, " +
						"\"AddlWithholding\" = ?, " +
						"\"EmployeeGUID\" = ?, " +
						"\"LastUpdateCounter\" = ?";
			}
			else
			{
				throw new ApplicationException(String.Format(
					"Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			
			return fields;
		}
		
		/// <summary>
		/// Gets the sql where clause to use on all SELECT statements, this clause is based on the information in
		/// the Criteria class.
		/// </summary>
		/// <returns>
		/// A valid SQL where clause as in <c>WHERE RecordNumber = ?</c>.  Returns null if no
		/// criteria is found.
		/// </returns>
		protected override string GetWhereClause()
		{
			// A base clause is kept and ANDed with the key test. For example, "A = ?" becomes "(A
			// = ?) AND ("RecordNumber" = ?)".
			string cls1 = base.GetWhereClause();
			string cls0 = "\"RecordNumber\" = ?";
			
			if ((cls1 == null) || (cls1.Length == 0))
			{
				cls1 = cls0;
			}
			else
			{
				cls1 = String.Format("({0}) AND ({1})", cls1, cls0);
			}
			
			return cls1;
		}
		
		/// <summary>
		/// Resolves the relationships to objects by external keys (e.g., unknown GUIDs) due to creation after
		/// the parent or related entity, and by default performs a best-effort set of assignments based on
		/// standard schema design principles (e.g., child.ParentGuid = parent.Guid). Relationships explicitly
		/// overridden by the application developer should never be modified (e.g., explicit derived keys).
		/// </summary>
		/// <param name="parent">The parent entity to resolve a relationship with.</param>
		/// <param name="child">The child entity to resolve a relationship with.</param>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			// The cast throws if the child is not a PRSpecialFieldsDHO, even when the parent is
			// not an employee.
			PRSpecialFieldsDHO pRSpecialFieldsDho = (PRSpecialFieldsDHO)child;
			
			// Only an employee parent sets the link, copying its Guid into EmployeeGUID; any other
			// parent goes to the base rules.
			if (parent is EmployeeDHO)
			{
				EmployeeDHO employeeDho = (parent as EmployeeDHO);

				pRSpecialFieldsDho.EmployeeGUID = employeeDho.Guid;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}
		}

		/// <summary>
		/// Deletes all child rows of the specified type(s) for the specified parent key.
		/// </summary>
		/// <param name="parentDLOType">Type of the DLO for the parent.</param>
		/// <param name="parentKeys">The key(s) for the parent(s).</param>
		/// <param name="dbOperation">The database operation the delete is part of.</param>
		/// <returns>The number of child rows deleted.</returns>
		/// <remarks>
		/// This method makes no assumptions about what tables or data access methods need to interact to delete all
		/// the children.
		/// </remarks>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int deleted = 0;
			
			// An empty key list returns 0 without touching the database or checking the parent
			// type.
			if (parentKeys.Count > 0)
			{
				// Subclasses of EmployeeDLO are handled as employees too.
				if (parentDLOType == typeof(EmployeeDLO) || parentDLOType.IsSubclassOf(typeof(EmployeeDLO)))
				{
					deleted = DeleteForEmployeeParents(parentKeys, dbOperation);
				}
				else
				{
					// Any other parent type is rejected instead of silently deleting nothing.
					throw new InvalidOperationException("Trying to delete pRSpecialFields for unknown parent type.");
				}
			}
			
			return deleted;
		}

		/// <summary>
		/// Deletes all pRSpecialFields rows for the specified parent keys.
		/// </summary>
		/// <param name="parentKeys">The key(s) of the parent(s).</param>
		/// <param name="dbOperation">The database operation the delete is part of.</param>
		/// <returns>The number of pRSpecialFields deleted.</returns>
		protected int DeleteForEmployeeParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
            Log.Debug(LogFile.LogCategory.Data, "Deleting pRSpecialFields for Employee parents");
			
			List<KeyInfoBase> childKeys = new List<KeyInfoBase>();
			int deleted = 0;

			using (IDbCommand dbCommand = dbOperation.CreateCommand())
			{
				dbCommand.CommandType = CommandType.Text;
                
                StringBuilder where = new StringBuilder();

				for (int i = 0; i < parentKeys.Count; i++)
				{
					// Every employee key must be a Guid key; any other key type makes this cast
					// throw.
					KeyInfo<Guid> key = (KeyInfo<Guid>)parentKeys[i];

					if (i > 0)
					{
						where.Append(" OR (");
					}

					// Each key gets its own parameter name. The SQL uses positional "?", so the
					// parameter order follows the order of the keys.
					string paramName = String.Format(":wh{0}", i.ToString());
                    
					where.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EmployeeGUID"));
					AddGuidParameter(dbCommand, false, paramName, key.Key);
					
					if (i > 0)
					{
						where.Append(")");
					}
				}
				
				// Need to select the child keys first
				
				dbCommand.CommandText = String.Format(
					"SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames,
					DbManager.Instance.FormatTableName(TableName), where);
				
				// The child keys are read before the DELETE runs, because once these rows are gone
				// their RecordNumbers cannot be found.
				using (IDataReader dataReader = dbCommand.ExecuteReader())
				{
					while (dataReader.Read())
					{
						KeyInfoBase childKey = GetKeyFromReader(dataReader);
						
						childKeys.Add(childKey);
					}
				}
				
				// Delete any children first so we don't break relationships
				
				deleted = DeleteChildrenOf(childKeys, dbOperation);
				
				// Now delete our child objects
				
				dbCommand.CommandText = String.Format(
					"DELETE FROM {0} WHERE {1}",
					DbManager.Instance.FormatTableName(TableName), where);
				
				Log.DebugFormat(LogFile.LogCategory.DataSql,
					"Deleting pRSpecialFields: {0}", Helpers.DumpCommandAndParameters(dbCommand));
				
				int result = dbCommand.ExecuteNonQuery();
				
                // A changeset is captured only when rows were actually deleted and a recorder is
                // set.
                if (result > 0 && DbInstances.ChangesetRecorder != null)
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset(dbCommand, TableName, dbOperation);
                }

				// The return value counts both the descendants and the rows of this table.
				deleted += result;
			}
			
			Log.DebugFormat(LogFile.LogCategory.Data, "Deleted {0} pRSpecialFields.", deleted.ToString());
			
			return deleted;
		}
		#endregion Overrides

		#region Properties
		/// <summary>
		/// Gets the singleton instance of the <see cref="PRSpecialFieldsDLO"/> class.
		/// </summary>
		/// <remarks>Thread safe.</remarks>
		public static PRSpecialFieldsDLO Instance
		{
			get
			{
				// This uses double-checked locking. The field is volatile, so a thread outside the
				// lock never sees a partly built instance, and only one instance is ever created.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new PRSpecialFieldsDLO();
						}
					}
				}
				
				return s_DLO;
			}
		}
		#endregion
		
		#region Fields

		/// <summary>
		/// Keeps a static copy of the singleton instance. This field must be defined as static.
		/// </summary>
		private static volatile PRSpecialFieldsDLO s_DLO;
		
		/// <summary>
		/// Internal synchronization object for supporting the singleton pattern.
		/// </summary>
		private static object s_syncRoot = new object();

		#endregion Fields
	}
}
