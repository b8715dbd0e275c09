using System ;
using System.Data ;
using System.Data.Common ;
using Sage.DALRONO.RALNONO.Framework.Common ;
using Sage.DALRONO.RALNONO.Framework.DataAccess ;
using Sage.DALRONO.RALNONO.Framework.DataTypes ;
using Sage.Zenvato.DataTypes ;
using Sage.Zenvato.DataTypes.PropertyEnums ;


namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is responsible for insert, update, delete, and select operations on the ArchivedAccountSummary entity.
	/// </summary>
	public class ArchivedAccountSummaryDLO : ZenvatoDLO
	{
		#region Private Constructor, etc...
		/// <summary>
		/// Default Constructor.
		/// </summary>
		protected ArchivedAccountSummaryDLO () : base()
		{
		}

		#region Instance
		/// <summary>
		/// The instance is volatile so a thread that skips the lock still sees a fully constructed
		/// object, not one that is only partly published.
		/// </summary>
		private static volatile ArchivedAccountSummaryDLO s_DLO ;
		private static object s_syncRoot = new Object() ;

		/// <summary>
		/// Retrieves a reference to a default instance of this class.
		/// </summary>
		public static ArchivedAccountSummaryDLO Instance
		{
			get
			{
				// This first check lets callers avoid taking the lock once the instance exists.
				if (s_DLO == null)
				{
					lock(s_syncRoot)
					{
						// This second check, made inside the lock, stops two threads that both
						// passed the first check from each creating an instance.
						if (s_DLO == null)
							s_DLO = new ArchivedAccountSummaryDLO () ;
					}
				}
				return s_DLO ;
			}
		}

		#endregion

		#endregion

		#region Public Methods

		#region Public Properties
		/// <summary>
		/// Gets the table name for this class.
		/// </summary>
		public override string TableName
		{
			get
			{
				return "ArchivedChartSumm" ;
			}
		}

		/// <summary>
		/// Gets the primary key(s).
		/// </summary>
		public override string PrimaryKeyColumnNames
		{
			get
			{
				// The key columns are listed in the same order as the reader ordinals 0, 1 and 2
				// in GetKeyFromReader and as the names in LookupKeyColumnNames. Keep all three in
				// step.
				return "\"AccountGUID\", \"ArchivedPeriod\", \"IsBegBal\"" ;
			}
		}
		#endregion

		#region CreateDHO

		/// <summary>
		/// Create and return a new DHO for ArchivedAccountSummary
		/// </summary>
		/// <returns>ArchivedAccountSummaryDHO</returns>
		public override EntityDHO CreateDHO ()
		{
			ArchivedAccountSummaryDHO dho = new ArchivedAccountSummaryDHO () ;
			return dho ;
		}

		#endregion

		#region GetKeyFromReader

		/// <summary>
		/// Converts an <see cref="IDataRecord"/> to a <see cref="KeyInfoBase"/> derived class.
		/// </summary>
		/// <param name="reader">The data returned</param>
		/// <returns>The found row/record</returns>
		public override KeyInfoBase GetKeyFromReader( IDataRecord reader )
		{
			Guid key1;
			int key2;
			bool key3;

			// The ordinals assume the record starts with AccountGUID, ArchivedPeriod and IsBegBal,
			// in that order.
			key1 = GetGuid( reader, 0);
			key2 = GetInt32( reader, 1);
			// IsBegBal is stored as a byte column and surfaced as a bool.
			key3 = GetBooleanByte( reader, 2);

			// These type arguments must match the KeyInfo<Guid, int, bool> test in
			// LookupKeyColumnNames. Any other key shape is rejected there with an
			// ArgumentException.
			return new KeyInfo<Guid, int, bool>(key1, key2, key3);
		}

		#endregion 

		#region ColumnNameFromEnum
		/// <summary>
		/// Converts the given enum to its corresponding column name for this DataObject.
		/// </summary>
		/// <param name="value">The property to map to a column name.</param>
		/// <returns>The column name for this property.</returns>
		public override string ColumnNameFromEnum( Enum value )
		{
			string columnName = null ;
			// Unboxing an enum of another type throws InvalidCastException. A member with no case
			// here returns null.
			switch((ArchivedAccountSummaryProperty)value)
			{
				case ArchivedAccountSummaryProperty.AccountGuid:
					columnName = "AccountGUID" ;
					break ;
				case ArchivedAccountSummaryProperty.ArchivedPeriod:
					columnName = "ArchivedPeriod" ;
					break ;
				case ArchivedAccountSummaryProperty.IsBegBal:
					columnName = "IsBegBal" ;
					break ;
				case ArchivedAccountSummaryProperty.Balance_Credit:
					columnName = "BalanceCr" ;
					break ;
				case ArchivedAccountSummaryProperty.Balance_Debit:
					columnName = "BalanceDr" ;
					break ;
				case ArchivedAccountSummaryProperty.Balance_Net:
					columnName = "BalanceNet" ;
					break ;
				case ArchivedAccountSummaryProperty.HasPurgedTrx:
					columnName = "HasPurgedTrx" ;
					break ;
				case ArchivedAccountSummaryProperty.PurgedBalance_Credit:
					columnName = "PurgedBalanceCr" ;
					break ;
				case ArchivedAccountSummaryProperty.PurgedBalance_Debit:
					columnName = "PurgedBalanceDr" ;
					break ;
				case ArchivedAccountSummaryProperty.PurgedBalance_Net:
					columnName = "PurgedBalanceNet" ;
					break ;
			}
			return columnName ;
		}
		#endregion 

		#region ColumnNameFomProperty

		/// <summary>
		/// Converts the given property name to its corresponding column name for this DataObject.
		/// </summary>
		/// <param name="propertyName">The property to map to a column name.</param>
		/// <returns>The column name for this property.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null ;
			// Matching is case-sensitive and an unknown name returns null. This mapping mirrors
			// ColumnNameFromEnum, so change both together.
			switch(propertyName)
			{
				case "AccountGuid":
					columnName = "AccountGUID" ;
					break ;
				case "ArchivedPeriod":
					columnName = "ArchivedPeriod" ;
					break ;
				case "IsBegBal":
					columnName = "IsBegBal" ;
					break ;
				case "Balance_Credit":
					columnName = "BalanceCr" ;
					break ;
				case "Balance_Debit":
					columnName = "BalanceDr" ;
					break ;
				case "Balance_Net":
					columnName = "BalanceNet" ;
					break ;
				case "HasPurgedTrx":
					columnName = "HasPurgedTrx" ;
					break ;
				case "PurgedBalance_Credit":
					columnName = "PurgedBalanceCr" ;
					break ;
				case "PurgedBalance_Debit":
					columnName = "PurgedBalanceDr" ;
					break ;
				case "PurgedBalance_Net":
					columnName = "PurgedBalanceNet" ;
					break ;
			}
			return columnName ;
		}
		#endregion 

		/// <summary>
		/// Fills the parameter into the given IDbCommand and returns the new parameter.
		/// </summary>
		/// <param name="command">The IDbCommand to append the value to.</param>
		/// <param name="parameterName">The name of the parameter in the sql text.</param>
		/// <param name="sortOrder">The sortOrder property to be added.</param>
		/// <param name="dho">The DataHandlingObject containing the property value</param>
		/// <returns>The new parameter</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The as cast gives null for any other DHO type, which fails at the first member
			// access below.
			ArchivedAccountSummaryDHO currentDHO = dho as ArchivedAccountSummaryDHO ;
			IDbDataParameter parameter = command.CreateParameter() ;

			switch((ArchivedAccountSummaryProperty)sortOrder.Property)
			{
				case ArchivedAccountSummaryProperty.AccountGuid:
					parameter.Value = currentDHO.AccountGuid.ToByteArray() ;
					parameter.DbType = DbType.Binary ;
					parameter.Size = 16 ; 
					break ;
				case ArchivedAccountSummaryProperty.ArchivedPeriod:
					parameter.Value = currentDHO.ArchivedPeriod ;
					parameter.DbType = DbType.Int32 ;
					break ;
				case ArchivedAccountSummaryProperty.IsBegBal:
					parameter.Value = currentDHO.IsBegBal ;
					parameter.DbType = DbType.Byte ;
					break ;
				case ArchivedAccountSummaryProperty.Balance_Credit:
					parameter.Value = currentDHO.Balance.Credit ;
					parameter.DbType = DbType.Decimal ;
					// Precision 39 with scale 19 leaves 20 digits before the decimal point and 19
					// after. Every decimal parameter in this class uses the same pair.
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;
					break ;
				case ArchivedAccountSummaryProperty.Balance_Debit:
					parameter.Value = currentDHO.Balance.Debit ;
					parameter.DbType = DbType.Decimal ;
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;
					break ;
				case ArchivedAccountSummaryProperty.Balance_Net:
					parameter.Value = currentDHO.Balance.Net ;
					parameter.DbType = DbType.Decimal ;
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;
					break ;
				case ArchivedAccountSummaryProperty.HasPurgedTrx:
					parameter.Value = currentDHO.HasPurgedTrx ;
					parameter.DbType = DbType.Byte ;
					break ;
				case ArchivedAccountSummaryProperty.PurgedBalance_Credit:
					parameter.Value = currentDHO.PurgedBalance.Credit ;
					parameter.DbType = DbType.Decimal ;
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;
					break ;
				case ArchivedAccountSummaryProperty.PurgedBalance_Debit:
					parameter.Value = currentDHO.PurgedBalance.Debit ;
					parameter.DbType = DbType.Decimal ;
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;
					break ;
				case ArchivedAccountSummaryProperty.PurgedBalance_Net:
					parameter.Value = currentDHO.PurgedBalance.Net ;
					parameter.DbType = DbType.Decimal ;
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;
					break ;
				default:
					// An unknown property throws here, unlike the column-name maps, which return
					// null.
					throw new InvalidCastException("Unknown property given.");
			}

			parameter.ParameterName = parameterName ;
			command.Parameters.Add(parameter) ;

			return parameter ;
		}

		#region LookupKeyColumnNames

		/// <summary>
		/// Resolves the PrimaryKeyColumnNames from a KeyInfoBase class implementation.
		/// </summary>
		/// <param name="key">A class derived from the <see cref="KeyInfoBase"/> class.</param>
		/// <returns>An array of column names.</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] names = null ;

			// Only the exact three-part key type is accepted. The returned names are in primary
			// key order.
			if (key is KeyInfo< Guid, int, bool >)
				names = new string[]{ "AccountGUID", "ArchivedPeriod", "IsBegBal" } ;
			else
			{
				Log.Error(LogFile.LogCategory.Fatal, "Bad key type given for ArchivedAccountSummary") ;
				throw new ArgumentException("Unknown key type", "key");
			}

			return names ;
		}

		#endregion

		#region GetKeyFromReader

		/// <summary>
		/// Converts an <see cref="IDataRecord"/> to a <see cref="KeyInfoBase"/> derived class.
		/// </summary>
		/// <param name="reader">The data returned</param>
		/// <param name="keyInfoType">A "typed" reference of an KeyInfoBase used to determine what data type the primary key(s) are</param>
		/// <returns>The found row/record</returns>
		protected override KeyInfoBase GetKeyFromReader( IDataRecord reader, KeyInfoBase keyInfoType )
		{
			KeyInfoBase keyInfo = null ;

			if ( keyInfoType is KeyInfo< Guid, int, bool > )
			{
				Guid key1;
				int key2;
				bool key3;

				key1 = GetGuid( reader, 0);
				key2 = GetInt32( reader, 1);
				key3 = GetBooleanByte( reader, 2);

				keyInfo = new KeyInfo<Guid, int, bool>(key1, key2, key3);
			}
			else
			{
				// Any other key shape is left to the base class to read.
				keyInfo = base.GetKeyFromReader(reader, keyInfoType);
			}

			return keyInfo ;
		}

		#endregion 

		#region FillDHOFromReader

		/// <summary>
		/// Fills the given DHO from the reader's current record, with support for groups.
		/// </summary>
		/// <param name="groupNumber">The group number of the fields to read.</param>
		/// <param name="record">This is the data record returned from a FILL or FIND.</param>
		/// <param name="baseDHO">The DHO to fill.</param>
		/// <param name="currentColumn">current column in the data record.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO baseDHO, ref int currentColumn)
		{
			// Let our base class(s) do their thang...
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			// The base call has already read its own columns and moved currentColumn past them, so
			// this group's fields start at that position.
			ArchivedAccountSummaryDHO currentDHO = baseDHO as ArchivedAccountSummaryDHO ;

			// Now go DHO specific
			switch(groupNumber)
			{
				case 0:
					currentDHO.AccountGuid = GetGuid(record, currentColumn++);
					currentDHO.ArchivedPeriod = GetInt32(record, currentColumn++);
					currentDHO.IsBegBal = GetBooleanByte(record, currentColumn++);
					// Debit is read before Credit because the select list puts BalanceDr ahead of
					// BalanceCr. The read order here must match SelectFieldsForGroup exactly.
					currentDHO.Balance.Debit = GetDecimal(record, currentColumn++);
					currentDHO.Balance.Credit = GetDecimal(record, currentColumn++);
					currentDHO.Balance.Net = GetDecimal(record, currentColumn++);
					currentDHO.HasPurgedTrx = GetBooleanByte(record, currentColumn++);
					currentDHO.PurgedBalance.Debit = GetDecimal(record, currentColumn++);
					currentDHO.PurgedBalance.Credit = GetDecimal(record, currentColumn++);
					currentDHO.PurgedBalance.Net = GetDecimal(record, currentColumn++);

					// A row just loaded from the database is marked unchanged so it does not count
					// as a pending edit.
					currentDHO.IsUnchanged = true ;
					break;

				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		#endregion 

		#region SelectFieldsForGroup
		/// <summary>
		/// Returns the list of select fields for a specific group
		/// </summary>
		/// <param name="groupNumber">Number of the field group to return SELECT fields for</param>
		/// <returns>A string with comma-separated field names for group</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string value = base.SelectFieldsForGroup(groupNumber);

			// The separator is added only when the base class contributed fields. For example, a
			// base value of "\"X\"" becomes "\"X\", \"AccountGUID\", ...", while an empty base
			// value yields this group's list alone.
			if (value != null && value.Length > 0)
				value += ", ";

			switch(groupNumber)
			{
				case 0:
					// This order must stay identical to the reads in FillDHOFromReader, group 0.
					value += "\"AccountGUID\", \"ArchivedPeriod\", \"IsBegBal\", \"BalanceDr\", \"BalanceCr\", \"BalanceNet\", \"HasPurgedTrx\", \"PurgedBalanceDr\", \"PurgedBalanceCr\", \"PurgedBalanceNet\"" ;
					break;

				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return value;
		}
		#endregion 

		#region AddInsertCommandParametersForDHO

		/// <summary>
		/// Adds the insert command parameters specific to this DHO type.
		/// </summary>
		/// <param name="baseDHO">The data handling object that contains the values to add</param>
		/// <param name="command">A command object</param>
		/// <param name="dbOperation">The database operation context information.</param>
		/// <param name="isReusingCmd">Indicates whether to reuse the parameters already created with the Command, or to create the all new parameters.</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Call our base class...
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd );

			IDbDataParameter parameter;
			ArchivedAccountSummaryDHO currentDHO = baseDHO as ArchivedAccountSummaryDHO;

			// Add each of them
			parameter = AddGuidParameter( command, isReusingCmd, ":AccountGUID", currentDHO.AccountGuid );
			// The SQL text uses "?" placeholders, which OLE DB and ODBC providers bind by
			// position. The order in which parameters are added must therefore follow the column
			// order of the statement.
			parameter = AddParameter(command,isReusingCmd, ":ArchivedPeriod",DbType.Int32,currentDHO.ArchivedPeriod);
			parameter = AddParameter(command,isReusingCmd, ":IsBegBal",DbType.Byte,currentDHO.IsBegBal);

			parameter = AddParameter(command,isReusingCmd, ":BalanceDr",DbType.Decimal,currentDHO.Balance.Debit);
			// Precision and scale are set on the parameter that AddParameter returns, right after
			// it is added.
			parameter.Precision = 39 ;
			parameter.Scale = 19 ;

			parameter = AddParameter(command,isReusingCmd, ":BalanceCr",DbType.Decimal,currentDHO.Balance.Credit);
			parameter.Precision = 39 ;
			parameter.Scale = 19 ;

			parameter = AddParameter(command,isReusingCmd, ":BalanceNet",DbType.Decimal,currentDHO.Balance.Net);
			parameter.Precision = 39 ;
			parameter.Scale = 19 ;

			parameter = AddParameter(command,isReusingCmd, ":HasPurgedTrx",DbType.Byte,currentDHO.HasPurgedTrx);

			parameter = AddParameter(command,isReusingCmd, ":PurgedBalanceDr",DbType.Decimal,currentDHO.PurgedBalance.Debit);
			parameter.Precision = 39 ;
			parameter.Scale = 19 ;

			parameter = AddParameter(command,isReusingCmd, ":PurgedBalanceCr",DbType.Decimal,currentDHO.PurgedBalance.Credit);
			parameter.Precision = 39 ;
			parameter.Scale = 19 ;

			parameter = AddParameter(command,isReusingCmd, ":PurgedBalanceNet",DbType.Decimal,currentDHO.PurgedBalance.Net);
			parameter.Precision = 39 ;
			parameter.Scale = 19 ;

		}
		#endregion 

		#region AddUpdateCommandParametersForDHO
		/// <summary>
		/// Adds the update command parameters specific to this DHO type.
		/// </summary>
		/// <param name="groupNumber">Number of the field group</param>
		/// <param name="baseDHO">An EntityDHO derived class to be processed</param>
		/// <param name="command">A command object</param>
		/// <param name="dbOperation">The database operation context information.</param>
		/// <param name="isReusingCmd">Indicates whether to reuse the parameters already created with the Command, or to create the all new parameters.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Let our base class(s) do their thang...
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd );

			// Declare and cast our DHO object
			ArchivedAccountSummaryDHO currentDHO = baseDHO as ArchivedAccountSummaryDHO;
			IDbDataParameter parameter;

			switch(groupNumber)
			{
				case 0:
					// The key columns are also written in the SET list. The add order here matches
					// the "?" order in GetUpdateColumnsForGroup.
					parameter = AddGuidParameter( command, isReusingCmd, ":AccountGUID", currentDHO.AccountGuid );
					parameter = AddParameter(command,isReusingCmd, ":ArchivedPeriod",DbType.Int32,currentDHO.ArchivedPeriod);
					parameter = AddParameter(command,isReusingCmd, ":IsBegBal",DbType.Byte,currentDHO.IsBegBal);

					parameter = AddParameter(command,isReusingCmd, ":BalanceDr",DbType.Decimal,currentDHO.Balance.Debit);
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;

					parameter = AddParameter(command,isReusingCmd, ":BalanceCr",DbType.Decimal,currentDHO.Balance.Credit);
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;

					parameter = AddParameter(command,isReusingCmd, ":BalanceNet",DbType.Decimal,currentDHO.Balance.Net);
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;

					parameter = AddParameter(command,isReusingCmd, ":HasPurgedTrx",DbType.Byte,currentDHO.HasPurgedTrx);

					parameter = AddParameter(command,isReusingCmd, ":PurgedBalanceDr",DbType.Decimal,currentDHO.PurgedBalance.Debit);
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;

					parameter = AddParameter(command,isReusingCmd, ":PurgedBalanceCr",DbType.Decimal,currentDHO.PurgedBalance.Credit);
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;

					parameter = AddParameter(command,isReusingCmd, ":PurgedBalanceNet",DbType.Decimal,currentDHO.PurgedBalance.Net);
					parameter.Precision = 39 ;
					parameter.Scale = 19 ;

					break;

				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
		#endregion

		#region AddUpdateWhereParametersForDHO
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Let our base class(s) do their thang...
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd );

			// Declare and cast our DHO object
			ArchivedAccountSummaryDHO currentDHO = baseDHO as ArchivedAccountSummaryDHO;
			IDbDataParameter parameter;

			// The Wh parameters are added after the SET parameters and follow the "?" order of
			// GetWhereClause: account, period, then IsBegBal.
			parameter = AddGuidParameter( command, isReusingCmd, ":WhAccountGUID", currentDHO.AccountGuid );
			parameter = AddParameter(command,isReusingCmd, ":WhArchivedPeriod",DbType.Int32,currentDHO.ArchivedPeriod);
			parameter = AddParameter(command,isReusingCmd, ":WhIsBegBal",DbType.Byte,currentDHO.IsBegBal);
		}
		#endregion

		#region GetUpdateColumnsForGroup
		/// <summary>
		/// Returns the list of field names for an update command.
		/// </summary>
		/// <param name="groupNumber">Number of the field group</param>
		/// <returns>The column names in a collection.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columnList = base.GetUpdateColumnsForGroup(groupNumber) ;
			if (columnList != null && columnList.Length > 0)
				columnList += ", " ;

			switch(groupNumber)
			{
				case 0:
					// Each "?" corresponds by position to a parameter added in
					// AddUpdateCommandParametersForDHO, so reordering one requires reordering the
					// other.
					columnList += "\"AccountGUID\" = ?, \"ArchivedPeriod\" = ?, \"IsBegBal\" = ?, \"BalanceDr\" = ?, \"BalanceCr\" = ?, \"BalanceNet\" = ?, \"HasPurgedTrx\" = ?, \"PurgedBalanceDr\" = ?, \"PurgedBalanceCr\" = ?, \"PurgedBalanceNet\" = ?" ;
					break;

				default:
					throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return columnList ;
		}
		#endregion

		#region GetWhereClause
		/// <summary>
		/// Generates and returns a where clause, with sufficient parameters to load this DHO.
		/// </summary>
		/// <returns>A where clause in SQL text.</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause() ;
			string currentClause = "\"AccountGUID\" = ? AND \"ArchivedPeriod\" = ? AND \"IsBegBal\" = ?" ;

			// When the base class supplies no clause, only this one is used. Otherwise both are
			// wrapped in parentheses, giving "(base) AND (AccountGUID = ? ...)", so an OR in
			// either part cannot bind across them.
			if (whereClause == null || whereClause.Length == 0)
				whereClause = currentClause ;
			else
				whereClause = string.Format("({0}) AND ({1})", whereClause, currentClause);
			return whereClause ;
		}
		#endregion

		#endregion // Public Methods

	}
}
