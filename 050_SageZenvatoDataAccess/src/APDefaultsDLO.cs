/*
 * Maps one accounts-payable defaults record, the General_AP row whose AcctgModule is 2, to and
 * from an APDefaultsDHO, by overriding hooks of the ZenvatoDLO base class. Reads go through
 * SelectFieldsForGroup, which names the columns, and then FillDHOFromReader, which consumes them
 * in that same order. Writes go through the insert and update parameter builders, whose call order
 * must match the positional markers of GetUpdateColumnsForGroup. Key-based filtering is switched
 * off, and every query is pinned to AcctgModule = 2 by WhereFilter, AppendStartOfWhereClause and
 * GetWhereClause. Deleting and multi-key loads throw, and callers share one object through
 * Instance.
 */
using System;
using Sage.Zenvato.DataTypes;
using System.Collections;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using System.Data;
using System.Text;



using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Enums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Read and write single APDefaults records to and from database tables.
	/// </summary>
	public class APDefaultsDLO:ZenvatoDLO
	{
		/// <summary>
		/// Gets name of table read or written to by this DLO.
		/// </summary>
		public override string TableName
		{
			// Every statement built by this class targets this table, and rows in it are told
			// apart here only by AcctgModule, which is why each query restricts to the value 2.
			get { return "General_AP"; }
		}
		/// <summary>
		/// Gets string of column names read from table.
		/// </summary>
		public override string RevisionColumnNames
		{
			// The same LastUpdateCounter column is selected into MyRevision.RevisionNumber by
			// FillDHOFromReader and raised by one on each insert and update.
			get { return "LastUpdateCounter"; }
		}

		/// <summary>
		/// Protected, so code outside the class hierarchy gets the object through Instance instead
		/// of constructing its own.
		/// </summary>
		protected APDefaultsDLO()
		{
		}

		/// <summary>
		/// Filter for get all.
		/// </summary>
		protected override string WhereFilter
		{
			get
			{
				// AppendStartOfWhereClause writes this text into load queries, and GetWhereClause
				// repeats the same literal for its clause, so the two must stay identical.
				return "AcctgModule = 2";
			}
		}


		/// <summary>
		/// Returns the concrete type that FillDHOFromReader and the parameter builders cast their
		/// EntityDHO argument to; a DHO of any other type would fail those casts.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new APDefaultsDHO();
		}


		/// <summary>
		/// Volatile, so a thread that sees a non-null s_DLO in the unlocked check of Instance also
		/// sees a fully constructed object.
		/// </summary>
		static private volatile APDefaultsDLO s_DLO;           // single instance created on first Instance property access
        static private object s_syncRoot = new object();       // lock object to make sure only one instance created

		/// <summary>
		/// Lazily creates and returns the one shared APDefaultsDLO; once it exists, calls return it
		/// without taking the lock.
		/// </summary>
		public static APDefaultsDLO Instance
        {
			get
            {
				if (s_DLO == null)
                {
					lock (s_syncRoot)
                    {
						// Checked again inside the lock because another thread may have created
						// the instance between the first check and acquiring the lock; without
						// this, two instances could be built.
						if (s_DLO == null)
                        {
							s_DLO = new APDefaultsDLO();
                        }
                    }
                }
				return s_DLO;
            }
        }

		/// <summary>
		/// This returns the given property enum's associated column name. If a property does not map to a given column
		/// in the backend connector, return null.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string name = null;
			// Several property names differ from their columns, for example Revision maps to
			// LastUpdateCounter and Terms_DiscountDays to TermsDiscDays. Any enum value without a
			// case, including anything for age brackets or custom fields, leaves name null, the
			// documented result for an unmapped property.
			switch ((Enums.APDefaultsProperty) value)
			{
				case Enums.APDefaultsProperty.AccountingModule:
					name = "AcctgModule";
					break;
				case Enums.APDefaultsProperty.AgeByDueDate:
					name = "AgeByDueDate";
					break;
				case Enums.APDefaultsProperty.APAcctRecordNumber:
					name = "APAcctRecordNumber";
					break;
				case Enums.APDefaultsProperty.CashAcntRecordNumber:
					name = "CashAcntRecordNumber";
					break;
				case Enums.APDefaultsProperty.DefPurcAcctRecNum:
					name = "DefPurcAcctRecNum";
					break;
				case Enums.APDefaultsProperty.DiscAcntRecordNumber:
					name = "DiscAcntRecordNumber";
					break;
				case Enums.APDefaultsProperty.Guid:
					name = "GUID";
					break;
				case Enums.APDefaultsProperty.NextPONumber:
					name = "NextPONumber";
					break;
				case Enums.APDefaultsProperty.NextTicket:
					name = "NextTicket";
					break;
				case Enums.APDefaultsProperty.RecentMethod:
					name = "RecentMethod";
					break;
				case Enums.APDefaultsProperty.Revision:
					name = "LastUpdateCounter";
					break;
				case Enums.APDefaultsProperty.Terms_DueDays:
					name = "TermsDueDays";
					break;
                case Enums.APDefaultsProperty.Terms_DiscountDays:
					name = "TermsDiscDays";
					break;
				case Enums.APDefaultsProperty.Terms_DiscountPercent:
					name = "TermsDiscPercent";
					break;
				case Enums.APDefaultsProperty.Terms_CreditLimit:
					name = "TermsCreditLimit";
					break;
				case Enums.APDefaultsProperty.Terms_ChargeInterest:
					name = "TermsChargeInterest";
					break;
				case Enums.APDefaultsProperty.Terms_IsCOD:
					name = "TermsCOD";
					break;
				case Enums.APDefaultsProperty.Terms_IsPrepay:
					name = "TermsPrepay";
					break;
				case Enums.APDefaultsProperty.Terms_DayIsActual:
					name = "TermsDayIsActual";
					break;
				case Enums.APDefaultsProperty.Terms_IsDueMonthEnd:
					name = "TermsDueMonthEnd";
					break;
				case Enums.APDefaultsProperty.WCCashAcctRecNum:
					name = "WCCashAcctRecNum";
					break;
				default:
					break;
			}
			return name;
		}

		/// <summary>
		/// This returns the given property's associated column name. If a property does not map to a given column
		/// in the backend connector, return null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string name = null;
			// Same mapping as ColumnNameFromEnum, but keyed by the property name string, so the
			// two switches must be changed together. The match is exact and case-sensitive: "Guid"
			// gives "GUID" but "guid" gives null. A null propertyName falls to default and also
			// returns null.
			switch (propertyName)
			{
				case "AccountingModule":
					name = "AcctgModule";
					break;
				case "AgeByDueDate":
					name = "AgeByDueDate";
					break;
				case "APAcctRecordNumber":
					name = "APAcctRecordNumber";
					break;
				case "CashAcntRecordNumber":
					name = "CashAcntRecordNumber";
					break;
				case "DefPurcAcctRecNum":
					name = "DefPurcAcctRecNum";
					break;
				case "DiscAcntRecordNumber":
					name = "DiscAcntRecordNumber";
					break;
				case "Guid":
					name = "GUID";
					break;
				case "NextPONumber":
					name = "NextPONumber";
					break;
				case "NextTicket":
					name = "NextTicket";
					break;
				case "RecentMethod":
					name = "RecentMethod";
					break;
				case "Revision":
					name = "LastUpdateCounter";
					break;
				case "Terms_DueDays":
					name = "TermsDueDays";
					break;
                case "Terms_DiscountDays":
					name = "TermsDiscDays";
					break;
				case "Terms_DiscountPercent":
					name = "TermsDiscPercent";
					break;
				case "Terms_CreditLimit":
					name = "TermsCreditLimit";
					break;
				case "Terms_ChargeInterest":
					name = "TermsChargeInterest";
					break;
				case "Terms_IsCOD":
					name = "TermsCOD";
					break;
				case "Terms_IsPrepay":
					name = "TermsPrepay";
					break;
				case "Terms_DayIsActual":
					name = "TermsDayIsActual";
					break;
				case "Terms_IsDueMonthEnd":
					name = "TermsDueMonthEnd";
					break;
				case "WCCashAcctRecNum":
					name = "WCCashAcctRecNum";
					break;
				default:
					break;
			}
			return name;
		}

		/// <summary>
		/// Builds one typed parameter holding the DHO's current value for the property in
		/// sortOrder.Property, then names it, adds it to command and returns it. Only properties
		/// with a case below are supported.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Throws InvalidCastException when dho is not an APDefaultsDHO.
			APDefaultsDHO aPDefaultsDHO = (APDefaultsDHO)dho;
			IDbDataParameter paramValue = command.CreateParameter();
			switch ((Enums.APDefaultsProperty) sortOrder.Property)
			{
				case Enums.APDefaultsProperty.AccountingModule:
					paramValue.Value = aPDefaultsDHO.AccountingModule;
					// AcctgModule is UInt16 here and in the insert and update builders, and
					// LookupKeyColumnNames maps the matching KeyInfo<ushort> key to it.
					paramValue.DbType = DbType.UInt16;
					break;

				case Enums.APDefaultsProperty.AgeByDueDate:
					paramValue.Value = aPDefaultsDHO.AgeByDueDate;
					// Flag values such as AgeByDueDate and the Terms_ flags go out as Byte, as in
					// the insert and update builders, and are read back through GetBooleanByte.
					paramValue.DbType = DbType.Byte;
					break;

				case Enums.APDefaultsProperty.APAcctRecordNumber:
					paramValue.Value = aPDefaultsDHO.APAcctRecordNumber;
					paramValue.DbType = DbType.UInt32;
					break;

				case Enums.APDefaultsProperty.CashAcntRecordNumber:
					paramValue.Value = aPDefaultsDHO.CashAcntRecordNumber;
					paramValue.DbType = DbType.UInt32;
					break;

				case Enums.APDefaultsProperty.DefPurcAcctRecNum:
					paramValue.Value = aPDefaultsDHO.DefPurcAcctRecNum;
					paramValue.DbType = DbType.UInt32;
					break;

				case Enums.APDefaultsProperty.DiscAcntRecordNumber:
					paramValue.Value = aPDefaultsDHO.DiscAcntRecordNumber;
					paramValue.DbType = DbType.UInt32;
					break;

				case Enums.APDefaultsProperty.Guid:
					// The Guid is sent as its 16-byte array with Size 16, so the value travels as
					// raw binary rather than as text.
					paramValue.Value = aPDefaultsDHO.Guid.ToByteArray();
					paramValue.DbType = DbType.Binary;
					paramValue.Size = 16;			// binary guid
					break;

				case Enums.APDefaultsProperty.NextPONumber:
					paramValue.Value = aPDefaultsDHO.NextPONumber;
					paramValue.DbType = DbType.String;
					paramValue.Size = 20;
					break;

				case Enums.APDefaultsProperty.NextTicket:
					paramValue.Value = aPDefaultsDHO.NextTicket;
					paramValue.DbType = DbType.String;
					paramValue.Size = 20;
					break;

				case Enums.APDefaultsProperty.RecentMethod:
					paramValue.Value = aPDefaultsDHO.RecentMethod;
					paramValue.DbType = DbType.UInt32;
					break;

				case Enums.APDefaultsProperty.Revision:
					paramValue.Value = aPDefaultsDHO.Revision;
					paramValue.DbType = DbType.UInt32;
					break;

				case Enums.APDefaultsProperty.Terms_DueDays:
					paramValue.Value = aPDefaultsDHO.Terms.DueDays;
					paramValue.DbType = DbType.UInt16;
					break;

				case Enums.APDefaultsProperty.Terms_DiscountDays:
					paramValue.Value = aPDefaultsDHO.Terms.DiscountDays;
					paramValue.DbType = DbType.UInt16;
					break;

				case Enums.APDefaultsProperty.Terms_DiscountPercent:
					paramValue.Value = aPDefaultsDHO.Terms.DiscountPercent;
					paramValue.DbType = DbType.Decimal;
					// Precision 39 with scale 19 leaves 20 digits before the decimal point and 19
					// after; the insert and update builders set the same pair on these two decimal
					// columns.
					paramValue.Precision = 39;
					paramValue.Scale = 19;
					break;

				case Enums.APDefaultsProperty.Terms_CreditLimit:
					paramValue.Value = aPDefaultsDHO.Terms.CreditLimit;
					paramValue.DbType = DbType.Decimal;
					paramValue.Precision = 39;
					paramValue.Scale = 19;
					break;

				case Enums.APDefaultsProperty.Terms_ChargeInterest:
					paramValue.Value = aPDefaultsDHO.Terms.ChargeInterest;
					paramValue.DbType = DbType.Byte;
					break;

				case Enums.APDefaultsProperty.Terms_IsCOD:
					paramValue.Value = aPDefaultsDHO.Terms.IsCOD;
					paramValue.DbType = DbType.Byte;
					break;

				case Enums.APDefaultsProperty.Terms_IsPrepay:
					paramValue.Value = aPDefaultsDHO.Terms.IsPrepay;
					paramValue.DbType = DbType.Byte;
					break;

				case Enums.APDefaultsProperty.Terms_DayIsActual:
					paramValue.Value = aPDefaultsDHO.Terms.DayIsActual;
					paramValue.DbType = DbType.Byte;
					break;

				case Enums.APDefaultsProperty.Terms_IsDueMonthEnd:
					paramValue.Value = aPDefaultsDHO.Terms.IsDueMonthEnd;
					paramValue.DbType = DbType.Byte;
					break;

				case Enums.APDefaultsProperty.WCCashAcctRecNum:
					paramValue.Value = aPDefaultsDHO.WCCashAcctRecNum;
					paramValue.DbType = DbType.UInt32;
					break;

				default:
					// Thrown before the parameter is named or added, so command gains no partly
					// built parameter when the property is unknown.
					throw new InvalidCastException("Unknown property given.");
			}

			paramValue.ParameterName = parameterName;
			command.Parameters.Add(paramValue);

			return paramValue;
		}
		/// <summary>
		/// delete one or many keys.
		/// </summary>
		/// <remarks>We do not support deleting an APDefaults record.</remarks>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			//this should not be called.
			throw new InvalidOperationException("You cannot delete a APDefaults!");
		}

		/// <summary>
		/// Allows at most one key, because key values never reach the SQL and every load selects by
		/// the AcctgModule = 2 filter alone. Zero or one key is passed to the base load unchanged.
		/// A null collection fails at keys.Count with a NullReferenceException.
		/// </summary>
		protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
			if(keys.Count > 1)
			{
				throw new InvalidOperationException("APDefaults cannot be used in a collection");
			}

			return base.LoadRangeInternal(keys, dbOperation, order);
		}

		/// <summary>
		/// Start WHERE clause -- here it is only used for getting all records
		/// </summary>
		protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
		{
			// no load-by-key operation here - this code is only used for getting all records
			sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
		}

		/// <summary>
		/// No key is appended to the where clause; only the first-key flag is cleared.
		/// </summary>
		/// <param name="sqlCmd">The SQL String to be modified</param>
		/// <param name="isReusingCmd">Whether the command is being reused.</param>
		/// <param name="keyInfo">The key to append.</param>
		/// <param name="command">The command the key belongs to.</param>
		/// <param name="isFirstKey">Set to false.</param>
		protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, IDbCommand command, ref bool isFirstKey)
		{
			// Only the flag is cleared; this method writes nothing into sqlCmd, so whatever key is
			// given has no effect on the filter from AppendStartOfWhereClause.
			isFirstKey = false;
		}

		/// <summary>
		/// Append additional text that must end up at the end of the WHERE clause.
		/// </summary>
		protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
		{
		}

		/// <summary>
		/// Return a string array of key column names.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			// Picks column names from the key's generic type only, never its value: KeyInfo<Guid>
			// maps to GUID and KeyInfo<ushort> to AcctgModule. Any other type, for example
			// KeyInfo<int>, or a null key reaches the else branch, which logs and throws
			// ArgumentException.
			string[] names = null;
			// assumes key is a KeyInfo<T> type
			if (key is KeyInfo<Guid>)
			{
				names = new string[] {	"GUID" };
			}
			else if (key is KeyInfo<ushort>)
			{
				names = new string[] {	"AcctgModule" };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Entity, "Bad key type given for APDefaults");

				throw new ArgumentException("Unknown key type", "key");
			}

			return names;
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// Base columns are consumed first, matching SelectFieldsForGroup, which puts the base
			// field list ahead of this class's columns.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			APDefaultsDHO aPDefaultsDHO = (APDefaultsDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Each read uses currentColumn++ in exactly the order of SelectFieldsForGroup, 39
				// columns in all. Starting from column c, AcctgModule is c, AgeByDueDate c+1,
				// bracket 0 days and label c+2 and c+3, bracket 3 label c+9 and APAcctRecordNumber
				// c+10. Changing one list without the other shifts every later value.
				aPDefaultsDHO.AccountingModule = GetUInt16(record, currentColumn++);
				aPDefaultsDHO.AgeByDueDate = GetBooleanByte(record, currentColumn++);
				// AgeCols must already hold at least four elements, since the loop writes into
				// existing entries rather than creating them.
				for (int i = 0; i < 4; i++)
				{
					aPDefaultsDHO.AgeCols[i].NumberOfDays = GetUInt16(record, currentColumn++);
					aPDefaultsDHO.AgeCols[i].Label = GetString(record, currentColumn++);
				}
				// Record-number columns are read as UInt32 and narrowed to int for the DHO; the
				// insert and update builders cast them back to uint.
				aPDefaultsDHO.APAcctRecordNumber = (int)GetUInt32(record, currentColumn++);
				aPDefaultsDHO.CashAcntRecordNumber = (int)GetUInt32(record, currentColumn++);
				// CustomFields likewise needs five elements; index i takes the columns numbered
				// i+1, so element 0 holds CustomField_Label1 and CustomField_Enabled1.
				for (int i = 0; i < 5; i++)
				{
					aPDefaultsDHO.CustomFields[i].Label = GetString(record, currentColumn++);
					aPDefaultsDHO.CustomFields[i].Enabled = GetBooleanByte(record, currentColumn++);
				}
				aPDefaultsDHO.DefPurcAcctRecNum = (int)GetUInt32(record, currentColumn++);
				aPDefaultsDHO.DiscAcntRecordNumber = (int)GetUInt32(record, currentColumn++);
				aPDefaultsDHO.Guid = GetGuid(record, currentColumn++);
				aPDefaultsDHO.NextPONumber = GetString(record, currentColumn++);
				aPDefaultsDHO.NextTicket = GetString(record, currentColumn++);
				aPDefaultsDHO.RecentMethod = GetUInt32(record, currentColumn++);
				// The loaded revision is the value the update builder later sends for
				// LastUpdateCounter = ?+1.
				aPDefaultsDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				aPDefaultsDHO.Terms.DueDays = GetUInt16(record, currentColumn++);
				aPDefaultsDHO.Terms.DiscountDays = GetUInt16(record, currentColumn++);
				aPDefaultsDHO.Terms.DiscountPercent = GetDecimal(record, currentColumn++);
				aPDefaultsDHO.Terms.CreditLimit = GetDecimal(record, currentColumn++);
				aPDefaultsDHO.Terms.ChargeInterest = GetBooleanByte(record, currentColumn++);
				aPDefaultsDHO.Terms.IsCOD = GetBooleanByte(record, currentColumn++);
				aPDefaultsDHO.Terms.IsPrepay = GetBooleanByte(record, currentColumn++);
				aPDefaultsDHO.Terms.DayIsActual = GetBooleanByte(record, currentColumn++);
				aPDefaultsDHO.Terms.IsDueMonthEnd = GetBooleanByte(record, currentColumn++);
				aPDefaultsDHO.WCCashAcctRecNum = (int)GetUInt32(record, currentColumn++);

				// Set after every assignment, so a DHO just read from the database starts out
				// flagged as unchanged.
				aPDefaultsDHO.IsUnchanged = true;
			}
			else
			{
				// Only group 0 exists; for example, group 1 throws with the text "Group 1 is not
				// supported by" followed by this class's type name.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Select fields for the command.
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// The base columns come first, and the separator is added only when the base returned
			// non-empty text, so a null or empty base result gives this class's list with no
			// leading comma.
			string resultString = base.SelectFieldsForGroup(groupNumber);

			if ((resultString !=  null) && (resultString.Length > 0))
			{
				resultString += ", ";
			}

			if (groupNumber == 0)
			{
				// This order fixes the read order in FillDHOFromReader. It differs from the SET
				// order in GetUpdateColumnsForGroup, which has its own matching parameter
				// sequence.
				resultString +=
					"\"AcctgModule\", \"AgeByDueDate\", \"NumDaysInBracket0\", \"LabelForBracket0\", \"NumDaysInBracket1\", \"LabelForBracket1\", \"NumDaysInBracket2\", \"LabelForBracket2\", \"NumDaysInBracket3\", \"LabelForBracket3\", \"APAcctRecordNumber\", \"CashAcntRecordNumber\", \"CustomField_Label1\", \"CustomField_Enabled1\", \"CustomField_Label2\", \"CustomField_Enabled2\", \"CustomField_Label3\", \"CustomField_Enabled3\", \"CustomField_Label4\", \"CustomField_Enabled4\", \"CustomField_Label5\", \"CustomField_Enabled5\", \"DefPurcAcctRecNum\", \"DiscAcntRecordNumber\", \"GUID\", \"NextPONumber\", \"NextTicket\", \"RecentMethod\", \"LastUpdateCounter\", \"TermsDueDays\", \"TermsDiscDays\", \"TermsDiscPercent\", \"TermsCreditLimit\", \"TermsChargeInterest\", \"TermsCOD\", \"TermsPrepay\", \"TermsDayIsActual\", \"TermsDueMonthEnd\", \"WCCashAcctRecNum\"";
				}
				else
				{
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
				}
				return resultString;
			}

		/// <summary>
		/// Adds the parameter for the Insert Command for the given DHO
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;
			APDefaultsDHO aPDefaultsDHO = (APDefaultsDHO)baseDHO;

			// Added after the base parameters, in the same sequence as
			// AddUpdateCommandParametersForDHO; unlike the update path, no group number is checked
			// here.
			param = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, aPDefaultsDHO.AccountingModule);
			param = AddGuidParameter(command, isReusingCmd, ":GUID", aPDefaultsDHO.Guid);
			// Insert supplies the already incremented value, so a DHO at RevisionNumber 0 is
			// stored with LastUpdateCounter 1; the update path instead sends the current number
			// and lets the SQL add one.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, aPDefaultsDHO.MyRevision.RevisionNumber + 1);
			// The int record numbers are cast to uint for their UInt32 parameters, mirroring the
			// casts in the update builder.
			param = AddParameter(command, isReusingCmd, ":APAcctRecordNumber", DbType.UInt32, (uint)aPDefaultsDHO.APAcctRecordNumber);
			param = AddParameter(command, isReusingCmd, ":CashAcntRecordNumber", DbType.UInt32, (uint)aPDefaultsDHO.CashAcntRecordNumber);
			param = AddParameter(command, isReusingCmd, ":WCCashAcctRecNum", DbType.UInt32, (uint)aPDefaultsDHO.WCCashAcctRecNum);
			param = AddParameter(command, isReusingCmd, ":DiscAcntRecordNumber", DbType.UInt32, (uint)aPDefaultsDHO.DiscAcntRecordNumber);
			// Bracket parameter names run 0 to 3 and match AgeCols indexes directly, while the
			// custom-field names below run 1 to 5 and use index i-1.
			for( int i = 0; i <= 3; i++)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":NumDaysInBracket{0}", i), DbType.UInt16, aPDefaultsDHO.AgeCols[i].NumberOfDays);
				param = AddParameter(command, isReusingCmd, string.Format(":LabelForBracket{0}", i), DbType.String, aPDefaultsDHO.AgeCols[i].Label);
			}
			param = AddParameter(command, isReusingCmd, ":AgeByDueDate", DbType.Byte, aPDefaultsDHO.AgeByDueDate);
			param = AddParameter(command, isReusingCmd, ":TermsDueDays", DbType.UInt16, aPDefaultsDHO.Terms.DueDays);
			param = AddParameter(command, isReusingCmd, ":TermsDiscDays", DbType.UInt16, aPDefaultsDHO.Terms.DiscountDays);
			param = AddParameter(command, isReusingCmd, ":TermsDiscPercent", DbType.Decimal, aPDefaultsDHO.Terms.DiscountPercent);
				// Precision and scale are set on the parameter returned by AddParameter, using the
				// same 39 and 19 as AppendValueParameter.
				param.Precision = 39;
				param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":TermsCreditLimit", DbType.Decimal, aPDefaultsDHO.Terms.CreditLimit);
				param.Precision = 39;
				param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":TermsChargeInterest", DbType.Byte, aPDefaultsDHO.Terms.ChargeInterest);
			param = AddParameter(command, isReusingCmd, ":TermsCOD", DbType.Byte, aPDefaultsDHO.Terms.IsCOD);
			param = AddParameter(command, isReusingCmd, ":TermsPrepay", DbType.Byte, aPDefaultsDHO.Terms.IsPrepay);
			param = AddParameter(command, isReusingCmd, ":TermsDayIsActual", DbType.Byte, aPDefaultsDHO.Terms.DayIsActual);
			param = AddParameter(command, isReusingCmd, ":TermsDueMonthEnd", DbType.Byte, aPDefaultsDHO.Terms.IsDueMonthEnd);
			param = AddParameter(command, isReusingCmd, ":NextPONumber", DbType.String, aPDefaultsDHO.NextPONumber);
			// The names run from 1, so CustomField_Label1 takes CustomFields[0] and
			// CustomField_Label5 takes CustomFields[4].
			for( int i = 1; i <= 5; i++)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Label{0}", i), DbType.String, aPDefaultsDHO.CustomFields[i-1].Label);
				param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Enabled{0}", i), DbType.Byte, aPDefaultsDHO.CustomFields[i-1].Enabled);
			}
			param = AddParameter(command, isReusingCmd, ":DefPurcAcctRecNum", DbType.UInt32, (uint)aPDefaultsDHO.DefPurcAcctRecNum);
			param = AddParameter(command, isReusingCmd, ":NextTicket", DbType.String, aPDefaultsDHO.NextTicket);
			param = AddParameter(command, isReusingCmd, ":RecentMethod", DbType.UInt32, aPDefaultsDHO.RecentMethod);
		}

		/// <summary>
		/// Adds the parameter for the Update Commmand for the given DHO
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;
			APDefaultsDHO aPDefaultsDHO = (APDefaultsDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Unnamed ? markers bind by position, so these calls must follow the SET list of
				// GetUpdateColumnsForGroup one for one: AcctgModule, GUID, LastUpdateCounter, the
				// record numbers, the brackets, AgeByDueDate, the terms, NextPONumber, the custom
				// fields, DefPurcAcctRecNum, NextTicket and RecentMethod, 39 in all.
				param = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, aPDefaultsDHO.AccountingModule);
				param = AddGuidParameter(command, isReusingCmd, ":GUID", aPDefaultsDHO.Guid);
				// Sends the revision as loaded; the SET text "LastUpdateCounter = ?+1" makes the
				// database store one more, so a row read at revision 7 is written back with 8.
				param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, aPDefaultsDHO.MyRevision.RevisionNumber);
				param = AddParameter(command, isReusingCmd, ":APAcctRecordNumber", DbType.UInt32, (uint)aPDefaultsDHO.APAcctRecordNumber);
				param = AddParameter(command, isReusingCmd, ":CashAcntRecordNumber", DbType.UInt32, (uint)aPDefaultsDHO.CashAcntRecordNumber);
				param = AddParameter(command, isReusingCmd, ":WCCashAcctRecNum", DbType.UInt32, (uint)aPDefaultsDHO.WCCashAcctRecNum);
				param = AddParameter(command, isReusingCmd, ":DiscAcntRecordNumber", DbType.UInt32, (uint)aPDefaultsDHO.DiscAcntRecordNumber);
				for( int i = 0; i <= 3; i++)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":NumDaysInBracket{0}", i), DbType.UInt16, aPDefaultsDHO.AgeCols[i].NumberOfDays);
					param = AddParameter(command, isReusingCmd, string.Format(":LabelForBracket{0}", i), DbType.String, aPDefaultsDHO.AgeCols[i].Label);
				}
				param = AddParameter(command, isReusingCmd, ":AgeByDueDate", DbType.Byte, aPDefaultsDHO.AgeByDueDate);
				param = AddParameter(command, isReusingCmd, ":TermsDueDays", DbType.UInt16, aPDefaultsDHO.Terms.DueDays);
				param = AddParameter(command, isReusingCmd, ":TermsDiscDays", DbType.UInt16, aPDefaultsDHO.Terms.DiscountDays);
				param = AddParameter(command, isReusingCmd, ":TermsDiscPercent", DbType.Decimal, aPDefaultsDHO.Terms.DiscountPercent);
					param.Precision = 39;
					param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":TermsCreditLimit", DbType.Decimal, aPDefaultsDHO.Terms.CreditLimit);
					param.Precision = 39;
					param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":TermsChargeInterest", DbType.Byte, aPDefaultsDHO.Terms.ChargeInterest);
				param = AddParameter(command, isReusingCmd, ":TermsCOD", DbType.Byte, aPDefaultsDHO.Terms.IsCOD);
				param = AddParameter(command, isReusingCmd, ":TermsPrepay", DbType.Byte, aPDefaultsDHO.Terms.IsPrepay);
				param = AddParameter(command, isReusingCmd, ":TermsDayIsActual", DbType.Byte, aPDefaultsDHO.Terms.DayIsActual);
				param = AddParameter(command, isReusingCmd, ":TermsDueMonthEnd", DbType.Byte, aPDefaultsDHO.Terms.IsDueMonthEnd);
				param = AddParameter(command, isReusingCmd, ":NextPONumber", DbType.String, aPDefaultsDHO.NextPONumber);
				for( int i = 1; i <= 5; i++)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Label{0}", i), DbType.String, aPDefaultsDHO.CustomFields[i-1].Label);
					param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Enabled{0}", i), DbType.Byte, aPDefaultsDHO.CustomFields[i-1].Enabled);
				}
				param = AddParameter(command, isReusingCmd, ":DefPurcAcctRecNum", DbType.UInt32, (uint)aPDefaultsDHO.DefPurcAcctRecNum);
				param = AddParameter(command, isReusingCmd, ":NextTicket", DbType.String, aPDefaultsDHO.NextTicket);
				param = AddParameter(command, isReusingCmd, ":RecentMethod", DbType.UInt32, aPDefaultsDHO.RecentMethod);
			}
			else
			{
				// Any group but 0 is rejected after the base parameters have already been added to
				// command.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Update columns for the update command.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// The base SET items come first, with a comma only when the base returned non-empty
			// text.
			string resultString = base.GetUpdateColumnsForGroup(groupNumber);
			if ((resultString!=null) && (resultString.Length > 0))
			{
				resultString += ", ";
			}
			if (groupNumber == 0)
			{
				// Each ? is filled positionally by AddUpdateCommandParametersForDHO in exactly
				// this order, 39 markers for 39 parameters, and the ?+1 increments the revision
				// within the same statement.
				resultString += "\"AcctgModule\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1, \"APAcctRecordNumber\" = ?, \"CashAcntRecordNumber\" = ?, \"WCCashAcctRecNum\" = ?, \"DiscAcntRecordNumber\" = ?, \"NumDaysInBracket0\" = ?, \"LabelForBracket0\" = ?, \"NumDaysInBracket1\" = ?, \"LabelForBracket1\" = ?, \"NumDaysInBracket2\" = ?, \"LabelForBracket2\" = ?, \"NumDaysInBracket3\" = ?, \"LabelForBracket3\" = ?, \"AgeByDueDate\" = ?, \"TermsDueDays\" = ?, \"TermsDiscDays\" = ?, \"TermsDiscPercent\" = ?, \"TermsCreditLimit\" = ?, \"TermsChargeInterest\" = ?, \"TermsCOD\" = ?, \"TermsPrepay\" = ?, \"TermsDayIsActual\" = ?, \"TermsDueMonthEnd\" = ?, \"NextPONumber\" = ?, \"CustomField_Label1\" = ?, \"CustomField_Enabled1\" = ?, \"CustomField_Label2\" = ?, \"CustomField_Enabled2\" = ?, \"CustomField_Label3\" = ?, \"CustomField_Enabled3\" = ?, \"CustomField_Label4\" = ?, \"CustomField_Enabled4\" = ?, \"CustomField_Label5\" = ?, \"CustomField_Enabled5\" = ?, \"DefPurcAcctRecNum\" = ?, \"NextTicket\" = ?, \"RecentMethod\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return resultString;
		}

		/// <summary>
		/// Get the where clause, adding a safety check that we always get this record
		/// and no one else.
		/// </summary>
		protected override string GetWhereClause()
		{
			// Confines any statement using this clause to AcctgModule = 2. For example, a base
			// clause X becomes "(X) AND (AcctgModule = 2)", and a null or empty one becomes just
			// "AcctgModule = 2". The parentheses keep an OR inside the base clause from escaping
			// the filter.
			string resultString = base.GetWhereClause();
			string safetyClauseString = "AcctgModule = 2";

			if ((resultString == null) || (resultString.Length == 0))
				resultString = safetyClauseString;
			else
				resultString = String.Format("({0}) AND ({1})", resultString, safetyClauseString);

			return resultString;
		}
	}
}
