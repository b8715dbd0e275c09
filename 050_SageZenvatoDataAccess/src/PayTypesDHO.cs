/*
 * Maps rows of the PayTypes table to objects: PayTypesDHO holds one row keyed by an int
 * RecordNumber, and PayTypesDLO is a singleton that builds the SQL text and parameters for it. The
 * DLO writes select lists, SET lists and WHERE clauses with "?" placeholders and adds parameters
 * in the same order as those placeholders. Reads run through SelectFieldsForGroup and
 * FillDHOFromReader, which must agree on column order. Inserts send RecordNumber as an output
 * parameter that PostExecuteCommand copies back into the object. Only group 0 exists; any other
 * group number throws ApplicationException.
 */
using System;
using System.Data;
using System.Diagnostics;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	#region DHO
	/// <summary>
	/// PayTypesDHO is a DHO that represents a PayTypes Info entity
	/// </summary>
	[Serializable()]
	public class PayTypesDHO : ZenvatoDHO
	{
		#region Constructors
		public PayTypesDHO() {}
		#endregion

		#region Override properties and methods
		/// <summary>
		/// The KeyInfo other DHOs should use when saving HAS_A property.
		/// </summary>
		public override KeyInfoBase Key { get { return new KeyInfo<int>(this.RecordNumber); } }
		#endregion

		#region Member Variables
		/// <summary>
		/// Acts as the key through Key and the WHERE clause; after an insert it is overwritten with
		/// the value the command returns.
		/// </summary>
		private int m_recordNumber;
		private string m_name = string.Empty;
		private int m_accountRecordNumber;
		private int m_wageType;
		private int m_rateNumber;
		private int m_rateOrderNumber;
		private int m_category;
		private string m_expansionBuffer = string.Empty;
		#endregion

		#region Properties

		#region RecordNumber
		public int RecordNumber
		{
			[DebuggerStepThrough()]
			get { return m_recordNumber; }
			[DebuggerStepThrough()]
			set { m_recordNumber = value; }
		}
		#endregion


		#region Name
		public string Name
		{
			[DebuggerStepThrough()]
			get { return m_name; }
			[DebuggerStepThrough()]
			set { m_name = value; }
		}
		#endregion


		#region AccountRecordNumber
		public int AccountRecordNumber
		{
			[DebuggerStepThrough()]
			get { return m_accountRecordNumber; }
			[DebuggerStepThrough()]
			set { m_accountRecordNumber = value; }
		}
		#endregion


		#region WageType
		public int WageType
		{
			[DebuggerStepThrough()]
			get { return m_wageType; }
			[DebuggerStepThrough()]
			set { m_wageType = value; }
		}
		#endregion


		#region RateNumber
		public int RateNumber
		{
			[DebuggerStepThrough()]
			get { return m_rateNumber; }
			[DebuggerStepThrough()]
			set { m_rateNumber = value; }
		}
		#endregion


		#region RateOrderNumber
		public int RateOrderNumber
		{
			[DebuggerStepThrough()]
			get { return m_rateOrderNumber; }
			[DebuggerStepThrough()]
			set { m_rateOrderNumber = value; }
		}
		#endregion


		#region Category
		public int Category
		{
			[DebuggerStepThrough()]
			get { return m_category; }
			[DebuggerStepThrough()]
			set { m_category = value; }
		}
		#endregion


		#region ExpansionBuffer
		public string ExpansionBuffer
		{
			[DebuggerStepThrough()]
			get { return m_expansionBuffer; }
			[DebuggerStepThrough()]
			set { m_expansionBuffer = value; }
		}
		#endregion
		#endregion

		#region Methods
		#region GetGroupNumber
		/// <summary>
		/// Get the associated grouped number given the property name
		/// </summary>
		/// <param name="propertyName">Member property name</param>
		/// <returns>int >= 0 if found</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// All eight properties sit in group 0; any other or null name yields -1.
			switch(propertyName)
			{
				case "RecordNumber":
				case "Name":
				case "AccountRecordNumber":
				case "WageType":
				case "RateNumber":
				case "RateOrderNumber":
				case "Category":
				case "ExpansionBuffer": return 0;
			}
			return -1;
		}
		#endregion


		#region IsPropertyLoaded
		public override bool IsPropertyLoaded(string propertyName)
		{
			// A listed name is loaded exactly when group 0 is; other names go to the base check.
			int groupNum = this.GetGroupNumber(propertyName);
			if (groupNum >= 0)
				return this.HasGroupBeenLoaded(groupNum);
			
			return base.IsPropertyLoaded (propertyName);
		}
		#endregion


		#region Clone
		public override object Clone()
		{
			PayTypesDHO dho = (PayTypesDHO)base.Clone();
			return dho;
		}
		#endregion
		#endregion
	}
	#endregion

	#region DLO
	/// <summary>
	/// Apart from the shared instance it keeps no state; the protected constructor means callers
	/// obtain it through Instance.
	/// </summary>
	public class PayTypesDLO : ZenvatoDLO
	{
		private static object s_syncRoot = new Object();
		/// <summary>
		/// Marked volatile so the unlocked null check in Instance sees a fully assigned reference
		/// written under the lock.
		/// </summary>
		private static volatile PayTypesDLO s_DLO;

		#region Constructors
		protected PayTypesDLO() : base () {}
		#endregion

		#region Abstract method overrides
		public override string TableName { get {return "PayTypes"; } }
		/// <summary>
		/// The single key column here matches the one LookupKeyColumnNames and GetWhereClause use.
		/// </summary>
		public override string PrimaryKeyColumnNames { get {return "RecordNumber"; } }
		public override EntityDHO CreateDHO()
		{
			return new PayTypesDHO();
		}

		/// <summary>
		/// Takes the key from column 0, so any record passed in must carry RecordNumber first.
		/// </summary>
		public override KeyInfoBase GetKeyFromReader(IDataRecord reader)
		{
			int recordnumber = GetInt32(reader, 0);
			return new KeyInfo<int>(recordnumber);
		}

		/// <summary>
		/// An enum value not listed returns null rather than throwing, unlike AppendValueParameter.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch ((PayTypesProperty)value)
			{
				case PayTypesProperty.RecordNumber: columnName = "RecordNumber"; break;
				case PayTypesProperty.Name: columnName = "Name"; break;
				case PayTypesProperty.AccountRecordNumber: columnName = "AccountRecordNumber"; break;
				case PayTypesProperty.WageType: columnName = "WageType"; break;
				case PayTypesProperty.RateNumber: columnName = "RateNumber"; break;
				case PayTypesProperty.RateOrderNumber: columnName = "RateOrderNumber"; break;
				case PayTypesProperty.Category: columnName = "Category"; break;
				case PayTypesProperty.ExpansionBuffer: columnName = "ExpansionBuffer"; break;
				default: break;
			}
			return columnName;
		}

		/// <summary>
		/// Property names map to identically spelled columns; unknown or null names give null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch (propertyName)
			{
				case "RecordNumber": columnName = "RecordNumber"; break;
				case "Name": columnName = "Name"; break;
				case "AccountRecordNumber": columnName = "AccountRecordNumber"; break;
				case "WageType": columnName = "WageType"; break;
				case "RateNumber": columnName = "RateNumber"; break;
				case "RateOrderNumber": columnName = "RateOrderNumber"; break;
				case "Category": columnName = "Category"; break;
				case "ExpansionBuffer": columnName = "ExpansionBuffer"; break;
				default: break;
			}
			return columnName;
		}

		/// <summary>
		/// Creates one typed parameter holding the DHO's current value for the property named in
		/// sortOrder; the two strings get sizes 15 and 24, and a property outside these cases
		/// throws InvalidCastException.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			PayTypesDHO info = (PayTypesDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			switch ((PayTypesProperty)sortOrder.Property)
			{
				case PayTypesProperty.RecordNumber:
					parameter.Value = info.RecordNumber;
					parameter.DbType = DbType.Int32;
					break;

				case PayTypesProperty.Name:
					parameter.Value = info.Name;
					parameter.DbType = DbType.String;
					parameter.Size = 15;
					break;

				case PayTypesProperty.AccountRecordNumber:
					parameter.Value = info.AccountRecordNumber;
					parameter.DbType = DbType.Int32;
					break;

				case PayTypesProperty.WageType:
					parameter.Value = info.WageType;
					parameter.DbType = DbType.Int32;
					break;

				case PayTypesProperty.RateNumber:
					parameter.Value = info.RateNumber;
					parameter.DbType = DbType.Int32;
					break;

				case PayTypesProperty.RateOrderNumber:
					parameter.Value = info.RateOrderNumber;
					parameter.DbType = DbType.Int32;
					break;

				case PayTypesProperty.Category:
					parameter.Value = info.Category;
					parameter.DbType = DbType.Int32;
					break;

				case PayTypesProperty.ExpansionBuffer:
					parameter.Value = info.ExpansionBuffer;
					parameter.DbType = DbType.String;
					parameter.Size = 24;
					break;

				default:
					throw new InvalidCastException("Unknown property given.");
			}
			// Naming and adding happen after the switch, so a throw above leaves the command's
			// parameter list unchanged by this call.
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;
			// Only int keys are accepted; anything else is logged and then rejected with
			// ArgumentException.
			if (key is KeyInfo<int>)
			{
				columnNames = new string[] { "RecordNumber" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Zenvato, "Bad key type given for PayTypes");
				throw new ArgumentException("Unknown key type", "key");
			}

			return columnNames;
		}

		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			// The base class runs first, so its handling is finished before the key is written
			// back.
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);
			if (operation == DbOperationType.Insert)
			{
				PayTypesDHO info = (PayTypesDHO)dho;
				// Only a group 0 insert of an object flagged IsAdded has its key copied back.
				if (groupNumber == 0 && info.IsAdded)
				{
					// Treats parameter 0 as the :RecordNumber output; that holds only while the
					// base insert method adds no parameters ahead of it.
					IDbDataParameter firstParameter = command.Parameters[0] as IDbDataParameter;
					if (firstParameter != null)
					{
						// Convert.ToInt32 turns the returned value into an int, e.g. a returned 7
						// makes RecordNumber 7; a DBNull value would throw InvalidCastException.
						info.RecordNumber = Convert.ToInt32(firstParameter.Value );
					}
				}
			}
		}
		protected override void FillDHOFromReader(int groupNumber,IDataRecord record,EntityDHO baseDHO, ref int currentColumn)
		{
			// The base fill runs first and advances currentColumn past any base columns; the eight
			// reads here then follow the order SelectFieldsForGroup lists, so a call entering at
			// column 0 leaves currentColumn at 8.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			PayTypesDHO info = (PayTypesDHO)baseDHO;
			switch (groupNumber)
			{
				case 0:
					info.RecordNumber = GetInt32(record, currentColumn++);
					info.Name = GetString(record, currentColumn++);
					info.AccountRecordNumber = GetInt32(record, currentColumn++);
					info.WageType = GetInt32(record, currentColumn++);
					info.RateNumber = GetInt32(record, currentColumn++);
					info.RateOrderNumber = GetInt32(record, currentColumn++);
					info.Category = GetInt32(record, currentColumn++);
					info.ExpansionBuffer = GetString(record, currentColumn++);
	
					// Set after all eight assignments so values just read from the database count
					// as unchanged.
					info.IsUnchanged = true;
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// A comma is appended only when the base list is non-empty, so a lone group 0 list
			// does not start with ", ".
			string retVal = base.SelectFieldsForGroup(groupNumber);
			if (retVal != null && retVal.Length > 0)
				retVal += ", ";

			switch (groupNumber)
			{
				// This order must stay in step with the reads in FillDHOFromReader.
				case 0: retVal += "\"RecordNumber\", \"Name\", \"AccountRecordNumber\", \"WageType\", \"RateNumber\", \"RateOrderNumber\", \"Category\", \"ExpansionBuffer\""; break;
				default: throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return retVal;
		}

		/// <summary>
		/// Parameters follow the base ones positionally; RecordNumber is added first as an output
		/// so the new key comes back through it to PostExecuteCommand.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO (baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter;
			PayTypesDHO info = (PayTypesDHO) baseDHO;	

			// The value passed here is only a starting value; with Direction set to Output the
			// command supplies the real one.
			parameter = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			parameter.Direction = ParameterDirection.Output;
			
			parameter = AddParameter(command, isReusingCmd, ":Name", DbType.String, info.Name);
			
			parameter = AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.Int32, info.AccountRecordNumber);
			
			parameter = AddParameter(command, isReusingCmd, ":WageType", DbType.Int32, info.WageType);
			
			parameter = AddParameter(command, isReusingCmd, ":RateNumber", DbType.Int32, info.RateNumber);
			
			parameter = AddParameter(command, isReusingCmd, ":RateOrderNumber", DbType.Int32, info.RateOrderNumber);
			
			parameter = AddParameter(command, isReusingCmd, ":Category", DbType.Int32, info.Category);
			
			parameter = AddParameter(command, isReusingCmd, ":ExpansionBuffer", DbType.String, info.ExpansionBuffer);
		}
		/// <summary>
		/// Adds the seven non-key values in the same order as the "?" marks from
		/// GetUpdateColumnsForGroup; RecordNumber is left out here and supplied by
		/// AddUpdateWhereParametersForDHO.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber,EntityDHO baseDHO,IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber,baseDHO,command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;
			PayTypesDHO info = (PayTypesDHO) baseDHO;	
			switch (groupNumber)
			{
				case 0:
					parameter = AddParameter(command, isReusingCmd, ":Name", DbType.String, info.Name);
					
					parameter = AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.Int32, info.AccountRecordNumber);
					
					parameter = AddParameter(command, isReusingCmd, ":WageType", DbType.Int32, info.WageType);
					
					parameter = AddParameter(command, isReusingCmd, ":RateNumber", DbType.Int32, info.RateNumber);
					
					parameter = AddParameter(command, isReusingCmd, ":RateOrderNumber", DbType.Int32, info.RateOrderNumber);
					
					parameter = AddParameter(command, isReusingCmd, ":Category", DbType.Int32, info.Category);
					
					parameter = AddParameter(command, isReusingCmd, ":ExpansionBuffer", DbType.String, info.ExpansionBuffer);
					break;
				
				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter;
			PayTypesDHO info = (PayTypesDHO) baseDHO;
			// Fills the single "?" in GetWhereClause's RecordNumber condition, after any base
			// where parameters.
			parameter = AddParameter(command, isReusingCmd, ":WhRecordNumber", DbType.Int32, info.RecordNumber);
		}	
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string retVal = base.GetUpdateColumnsForGroup(groupNumber);
			if (retVal != null && retVal.Length > 0)
				retVal += ", ";

			switch (groupNumber)
			{
				// Seven placeholders, in the order AddUpdateCommandParametersForDHO adds its
				// parameters.
				case 0: retVal += "\"Name\" = ?, \"AccountRecordNumber\" = ?, \"WageType\" = ?, \"RateNumber\" = ?, \"RateOrderNumber\" = ?, \"Category\" = ?, \"ExpansionBuffer\" = ?"; break;
				default: throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
			return retVal;
		}
		protected override string GetWhereClause()
		{
			// An empty base clause gives just "\"RecordNumber\" = ?"; a base clause X gives "(X)
			// AND (\"RecordNumber\" = ?)".
			string retVal = base.GetWhereClause();
			string columnWhere = "\"RecordNumber\" = ?";

			if (retVal == null || retVal.Length == 0)
				retVal = columnWhere;
			else
				retVal = string.Format("({0}) AND ({1})", retVal, columnWhere);
			return retVal ;
		}
		#endregion

		#region Singleton
		public static PayTypesDLO Instance
		{
			get
			{
				// Double-checked locking: the outer test skips the lock once created, and the
				// inner test stops two threads that both saw null from each creating an instance.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new PayTypesDLO();
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion
	}
	#endregion
}
