/*
 * Maps the one general-ledger periods settings row in table General_GL to a GLPeriodsDHO and back,
 * for a ZenvatoDLO subclass reached through the lazily created Instance singleton. Reads go
 * through SelectFieldsForGroup, which lists the group-0 columns, and FillDHOFromReader, which
 * consumes them in exactly that order. Writes go through GetUpdateColumnsForGroup or the insert
 * builder, with parameters added in the same order as the column list. Queries are narrowed by a
 * filter on the AcctgModule column rather than by key values, loading more than one key is
 * refused, and deleting always throws. Two switch tables translate property enums and property
 * names into column names.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Only group number 0 is supported by the read, column-list and update methods below. Any
    /// other group throws ApplicationException with a message naming the group and this type, so
    /// callers must never ask for a second group.
    /// </summary>
    public class GLPeriodsDLO : ZenvatoDLO
    {
        /// <summary>
        /// Lock object held only while Instance creates the first GLPeriodsDLO, so two threads
        /// racing on first use cannot each build one.
        /// </summary>
        static object s_syncRoot = new object();
        /// <summary>
        /// Volatile so a thread that sees a non-null value in the unlocked check in Instance also
        /// sees the fully constructed object, not a partly published one.
        /// </summary>
        static volatile GLPeriodsDLO s_DLO = null;

        #region Constructor

        /// <summary>
        /// Protected, so outside code obtains the shared object through Instance instead of
        /// constructing its own; derived classes can still call it.
        /// </summary>
        protected GLPeriodsDLO()
            : base()
        {
        }
        #endregion	//	Constructor


        #region Database Methods
	/// <summary>
	/// The table every column name in this class belongs to; the select, insert and update column
	/// lists below are all written against it.
	/// </summary>
	public override string TableName
	{
	    get { return "General_GL"; }
	}

	/// <summary>
	/// The same column that ColumnNameFromEnum and ColumnNameFromProperty return for Revision, and
	/// the one the update statement sets to its parameter plus one.
	/// </summary>
	public override string RevisionColumnNames
	{
	    get { return "LastUpdateCounter"; }
	}

	/// <summary>
	/// Yields text of the form "AcctgModule" = n, with the column name quoted and n being
	/// ModuleType.ModuleGL cast to ushort. The column name comes from ColumnNameFromEnum, so
	/// changing that mapping changes this filter too. AppendStartOfWhereClause uses this as the
	/// whole WHERE condition.
	/// </summary>
	protected override string WhereFilter
	{
	    get { return String.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.GLPeriodsProperty.AccountingModule), (ushort)ModuleType.ModuleGL); }
	}


	#region Factory Methods

	/// <summary>
	/// Every method here that receives an EntityDHO casts it to GLPeriodsDHO, so DHOs handed back
	/// to this class must come from this factory or the cast throws InvalidCastException.
	/// </summary>
	public override EntityDHO CreateDHO()
	{
	    return new GLPeriodsDHO();
	}

	/// <summary>
	/// Translates a property enum into its column name, e.g. NeedToPrint1099sForNextYear gives
	/// Ten99UnprntedNxtYr and Guid gives GUID. Keep the cases in step with ColumnNameFromProperty,
	/// which lists the same columns by property name.
	/// </summary>
	public override string ColumnNameFromEnum(Enum value)
	{
	    // Stays null for any enum value without a case, so callers get null rather than an
	    // exception for unmapped properties.
	    string result = null;
	    // Get the name for a column from the Enum
	    switch ((PropertyEnums.GLPeriodsProperty)value)
	    {
	    case PropertyEnums.GLPeriodsProperty.AccountingModule:
		result = "AcctgModule";
		break;
	    case PropertyEnums.GLPeriodsProperty.BankRecordAccountNumber:
		result = "BankRecAcntRecNum";
		break;
	    case PropertyEnums.GLPeriodsProperty.BeginingBalanceEquityAccount:
		result = "BBEquityAcctRecNum";
		break;
	    case PropertyEnums.GLPeriodsProperty.CalendarYear:
		result = "CalendarYear";
		break;
	    case PropertyEnums.GLPeriodsProperty.CashAccount:
		result = "CashAcnt";
		break;
	    case PropertyEnums.GLPeriodsProperty.ContainInventoryCostItems:
		result = "ContainsInvCostItems";
		break;
	    case PropertyEnums.GLPeriodsProperty.CurrentPeriod:
		result = "CurrentPeriod";
		break;
	    case PropertyEnums.GLPeriodsProperty.DateLastPurge:
		result = "DateLastPurge";
		break;
	    case PropertyEnums.GLPeriodsProperty.Guid:
		result = "GUID";
		break;
	    case PropertyEnums.GLPeriodsProperty.JournalsPreserved:
		result = "JrnlsPreserved";
		break;
	    case PropertyEnums.GLPeriodsProperty.LastAccount:
		result = "LastActRecAcctRecNum";
		break;
	    case PropertyEnums.GLPeriodsProperty.LastAccountInTheCashAccountRegister:
		result = "LastAcntCashAcntReg";
		break;
	    case PropertyEnums.GLPeriodsProperty.LastPostOrderNumber:
		result = "LastPostOrderNumber";
		break;
	    case PropertyEnums.GLPeriodsProperty.LastRecurringRecordNumber:
		result = "LastRecurNum";
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrint1099sForNextYear:
		result = "Ten99UnprntedNxtYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrint1099sForThisYear:
		result = "Ten99UnprntedThsYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrintW2sNextYear:
		result = "W2UnprintedNxtYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrintW2sThisYear:
		result = "W2UnprintedThsYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.NumberOfPeriodsInYear:
		result = "NumMonthInYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.OldestPO:
		result = "OldestPO";
		break;
	    case PropertyEnums.GLPeriodsProperty.OldestQuote:
		result = "OldestQuote";
		break;
	    case PropertyEnums.GLPeriodsProperty.OldestUnpostedTransaction:
		result = "OldestUnPostedTrx";
		break;
	    case PropertyEnums.GLPeriodsProperty.PriorPeriod:
		result = "PriorPeriod";
		break;
	    case PropertyEnums.GLPeriodsProperty.RegisterFilter:
		result = "RegisterFilter";
		break;
	    // Revision maps to the revision column named by RevisionColumnNames, not to a column
	    // called Revision.
	    case PropertyEnums.GLPeriodsProperty.Revision:
		result = "LastUpdateCounter";
		break;
	    case PropertyEnums.GLPeriodsProperty.RoundAccountNumber:
		result = "RoundAcctRecNum";
		break;
	    case PropertyEnums.GLPeriodsProperty.RunBatchCosting:
		result = "RunBatchCosting";
		break;
	    case PropertyEnums.GLPeriodsProperty.SortType:
		result = "SortType";
		break;
	    case PropertyEnums.GLPeriodsProperty.Version:
		result = "Version";
		break;
	    case PropertyEnums.GLPeriodsProperty.YearlyGLPrintedNextYear:
		result = "YrlyGLPrintedNxtYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.YearlyGLPrintedThisYear:
		result = "YrlyGLPrintedThsYr";
		break;
	    case PropertyEnums.GLPeriodsProperty.ArchivedDateLastPurge:
		result = "ArchDateLastPurge";
		break;
	    }
	    return result;
	}

	/// <summary>
	/// Same column table keyed by property-name string. A null or unknown name matches no case and
	/// returns null.
	/// </summary>
	public override string ColumnNameFromProperty(string propertyName)
	{
	    // Returned unchanged when no case matches.
	    string result = null;
	    // Get the name for a column from the property name
	    switch (propertyName)
	    {
	    case "AccountingModule":
		result = "AcctgModule";
		break;
	    case "BankRecordAccountNumber":
		result = "BankRecAcntRecNum";
		break;
	    case "BeginingBalanceEquityAccount":
		result = "BBEquityAcctRecNum";
		break;
	    case "CalendarYear":
		result = "CalendarYear";
		break;
	    case "CashAccount":
		result = "CashAcnt";
		break;
	    case "ContainInventoryCostItems":
		result = "ContainsInvCostItems";
		break;
	    case "CurrentPeriod":
		result = "CurrentPeriod";
		break;
	    case "DateLastPurge":
		result = "DateLastPurge";
		break;
	    case "Guid":
		result = "GUID";
		break;
	    case "JournalsPreserved":
		result = "JrnlsPreserved";
		break;
	    case "LastAccount":
		result = "LastActRecAcctRecNum";
		break;
	    case "LastAccountInTheCashAccountRegister":
		result = "LastAcntCashAcntReg";
		break;
	    case "LastPostOrderNumber":
		result = "LastPostOrderNumber";
		break;
	    case "LastRecurringRecordNumber":
		result = "LastRecurNum";
		break;
	    // The two 1099 entries expect names ending in _Bits, so passing
	    // "NeedToPrint1099sForNextYear" without the suffix returns null, unlike
	    // ColumnNameFromEnum.
	    case "NeedToPrint1099sForNextYear_Bits":
		result = "Ten99UnprntedNxtYr";
		break;
	    case "NeedToPrint1099sForThisYear_Bits":
		result = "Ten99UnprntedThsYr";
		break;
	    case "NeedToPrintW2sNextYear":
		result = "W2UnprintedNxtYr";
		break;
	    case "NeedToPrintW2sThisYear":
		result = "W2UnprintedThsYr";
		break;
	    case "NumberOfPeriodsInYear":
		result = "NumMonthInYr";
		break;
	    case "OldestPO":
		result = "OldestPO";
		break;
	    case "OldestQuote":
		result = "OldestQuote";
		break;
	    case "OldestUnpostedTransaction":
		result = "OldestUnPostedTrx";
		break;
	    case "PriorPeriod":
		result = "PriorPeriod";
		break;
	    case "RegisterFilter":
		result = "RegisterFilter";
		break;
	    case "Revision":
		result = "LastUpdateCounter";
		break;
	    case "RoundAccountNumber":
		result = "RoundAcctRecNum";
		break;
	    case "RunBatchCosting":
		result = "RunBatchCosting";
		break;
	    case "SortType":
		result = "SortType";
		break;
	    case "Version":
		result = "Version";
		break;
	    case "YearlyGLPrintedNextYear":
		result = "YrlyGLPrintedNxtYr";
		break;
	    case "YearlyGLPrintedThisYear":
		result = "YrlyGLPrintedThsYr";
		break;
	    case "ArchivedDateLastPurge":
		result = "ArchDateLastPurge";
		break;
	    }
	    return result;
	}

	#endregion


	/// <summary>
	/// Builds one parameter holding the DHO's current value for the property named by sortOrder,
	/// picks its DbType, names it parameterName and appends it to the command. The returned
	/// parameter is the one added to command.Parameters.
	/// </summary>
	protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
	{
	    // Throws InvalidCastException when dho is not a GLPeriodsDHO, before anything touches the
	    // command.
	    GLPeriodsDHO derived = (GLPeriodsDHO)dho;
	    // Created before the switch; if the default case throws, this parameter is never added, so
	    // the command's parameter list is left as it was.
	    IDbDataParameter parameter = command.CreateParameter();
	    switch ((PropertyEnums.GLPeriodsProperty)sortOrder.Property)
	    {
	    case PropertyEnums.GLPeriodsProperty.AccountingModule:
		parameter.Value = derived.AccountingModule;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.BankRecordAccountNumber:
		parameter.Value = derived.BankRecordAccountNumber;
		parameter.DbType = DbType.UInt32;
		break;
	    case PropertyEnums.GLPeriodsProperty.BeginingBalanceEquityAccount:
		parameter.Value = derived.BeginingBalanceEquityAccount;
		parameter.DbType = DbType.Int32;
		break;
	    case PropertyEnums.GLPeriodsProperty.CalendarYear:
		parameter.Value = derived.CalendarYear;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.CashAccount:
		parameter.Value = derived.CashAccount;
		parameter.DbType = DbType.Int32;
		break;
	    case PropertyEnums.GLPeriodsProperty.ContainInventoryCostItems:
		parameter.Value = derived.ContainInventoryCostItems;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.CurrentPeriod:
		parameter.Value = derived.CurrentPeriod;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.DateLastPurge:
		parameter.Value = derived.DateLastPurge;
		parameter.DbType = DbType.Date;
		break;
	    // The Guid travels as its 16-byte array in a binary parameter of size 16, matching how the
	    // insert and update paths hand it to AddGuidParameter.
	    case PropertyEnums.GLPeriodsProperty.Guid:
		parameter.Value = derived.Guid.ToByteArray();
		parameter.DbType = DbType.Binary;
		parameter.Size = 16;
		break;
	    case PropertyEnums.GLPeriodsProperty.JournalsPreserved:
		parameter.Value = derived.JournalsPreserved;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.LastAccount:
		parameter.Value = derived.LastAccount;
		parameter.DbType = DbType.UInt32;
		break;
	    case PropertyEnums.GLPeriodsProperty.LastAccountInTheCashAccountRegister:
		parameter.Value = derived.LastAccountInTheCashAccountRegister;
		parameter.DbType = DbType.UInt32;
		break;
	    case PropertyEnums.GLPeriodsProperty.LastPostOrderNumber:
		parameter.Value = derived.LastPostOrderNumber;
		parameter.DbType = DbType.UInt32;
		break;
	    case PropertyEnums.GLPeriodsProperty.LastRecurringRecordNumber:
		parameter.Value = derived.LastRecurringRecordNumber;
		parameter.DbType = DbType.UInt32;
		break;
	    // The 1099 flags are written as their raw Bits value, the same UInt16 that
	    // FillDHOFromReader reads back into Bits.
	    case PropertyEnums.GLPeriodsProperty.NeedToPrint1099sForNextYear:
		parameter.Value = derived.NeedToPrint1099sForNextYear.Bits;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrint1099sForThisYear:
		parameter.Value = derived.NeedToPrint1099sForThisYear.Bits;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrintW2sNextYear:
		parameter.Value = derived.NeedToPrintW2sNextYear;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.NeedToPrintW2sThisYear:
		parameter.Value = derived.NeedToPrintW2sThisYear;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.NumberOfPeriodsInYear:
		parameter.Value = derived.NumberOfPeriodsInYear;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.OldestPO:
		parameter.Value = derived.OldestPO;
		parameter.DbType = DbType.Date;
		break;
	    case PropertyEnums.GLPeriodsProperty.OldestQuote:
		parameter.Value = derived.OldestQuote;
		parameter.DbType = DbType.Date;
		break;
	    case PropertyEnums.GLPeriodsProperty.OldestUnpostedTransaction:
		parameter.Value = derived.OldestUnpostedTransaction;
		parameter.DbType = DbType.Date;
		break;
	    case PropertyEnums.GLPeriodsProperty.PriorPeriod:
		parameter.Value = derived.PriorPeriod;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.RegisterFilter:
		parameter.Value = derived.RegisterFilter;
		parameter.DbType = DbType.UInt16;
		break;
	    case PropertyEnums.GLPeriodsProperty.Revision:
		parameter.Value = derived.Revision;
		parameter.DbType = DbType.UInt32;
		break;
	    case PropertyEnums.GLPeriodsProperty.RoundAccountNumber:
		parameter.Value = derived.RoundAccountNumber;
		parameter.DbType = DbType.Int32;
		break;
	    case PropertyEnums.GLPeriodsProperty.RunBatchCosting:
		parameter.Value = derived.RunBatchCosting;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.SortType:
		parameter.Value = derived.SortType;
		parameter.DbType = DbType.UInt16;
		break;
	    // Version is sent as a string parameter with Size 7.
	    case PropertyEnums.GLPeriodsProperty.Version:
		parameter.Value = derived.Version;
		parameter.DbType = DbType.String;
		parameter.Size = 7;
		break;
	    case PropertyEnums.GLPeriodsProperty.YearlyGLPrintedNextYear:
		parameter.Value = derived.YearlyGLPrintedNextYear;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.YearlyGLPrintedThisYear:
		parameter.Value = derived.YearlyGLPrintedThisYear;
		parameter.DbType = DbType.Byte;
		break;
	    case PropertyEnums.GLPeriodsProperty.ArchivedDateLastPurge:
		parameter.Value = derived.ArchivedDateLastPurge;
		parameter.DbType = DbType.Date;
		break;
	    // Reached for properties with no case here, so any new GLPeriodsProperty value must get a
	    // case or this throws.
	    default:
		    throw new InvalidCastException("Unknown property given.");
	    }
	    // The name is set and the parameter added only after a value and DbType were chosen.
	    parameter.ParameterName = parameterName;
	    command.Parameters.Add(parameter);
	    return parameter;
	}

	/// <summary>
	/// Always throws InvalidOperationException, whatever keys are passed, so no GLPeriods row is
	/// deleted through this class.
	/// </summary>
	public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
	{
	    throw new InvalidOperationException("You cannot delete a GLPeriods!");
	}


	#region Basic load methods

	/// <summary>
	/// Lets zero or one key through to the base load and throws for two or more, e.g. a collection
	/// of two keys fails before any query runs.
	/// </summary>
	protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
	{
	    if (1 < keys.Count)
	    {
		throw new InvalidOperationException("GLPeriods cannot be used in a collection");		
	    }
	    return base.LoadRangeInternal(keys, dbOperation, order);
	}

	#region Create Where Clause for queries


	/// <summary>
	/// The WHERE clause always starts with WhereFilter, whatever keyInfo holds, so row selection
	/// depends on the module filter and not on the key value.
	/// </summary>
	protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
	{
	    sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
	}

	/// <summary>
	/// Writes no key condition, so key values never reach the SQL; it only sets isFirstKey to false
	/// for the caller.
	/// </summary>
	protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, IDbCommand command, ref bool isFirstKey)
	{
		isFirstKey = false;
	}

	/// <summary>
	/// Appends nothing, so the WHERE clause ends with the module filter written by
	/// AppendStartOfWhereClause.
	/// </summary>
	protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
	{
	}

	/// <summary>
	/// Returns the single key column for the key's type: KeyInfo&lt;Guid&gt; gives GUID and
	/// KeyInfo&lt;ModuleType&gt; gives AcctgModule.
	/// </summary>
	protected override string[] LookupKeyColumnNames(KeyInfoBase key)
	{
	    string[] result = null;
	    if (key is KeyInfo<Guid>)
	    {
		result = new string[] { "GUID" };
	    }
	    else if (key is KeyInfo<ModuleType>)
	    {
		result = new string[] { "AcctgModule" };
	    }
	    else
	    {
		// Logs before throwing, so an unsupported key type leaves a system log entry as well as
		// the ArgumentException for the key parameter.
		Log.Error(LogFile.LogCategory.System, "Bad key type given for GLPeriods");
		throw new ArgumentException("Unknown key type", "key");
	    }
	    return result;
	}

	#endregion


	/// <summary>
	/// Fills the GLPeriods with data from a reader
	/// </summary>
	/// <param name="record">The database record to load the data from.</param>
	/// <param name="currentColumn">The column in the record to start loading data from for this object</param>
	/// <param name="groupNumber">Which group of columns to read in</param>
	protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
	{
	    // The base reads its own columns first with the same ref counter, so the group-0 reads
	    // below start wherever the base leaves currentColumn and must follow
	    // SelectFieldsForGroup's order column for column.
	    base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
	    GLPeriodsDHO dho = (GLPeriodsDHO)baseDHO;

	    // Only group 0 is readable; anything else throws below after the base call has already
	    // run.
	    if (groupNumber == 0)
	    {
			// AcctgModule is stored as an unsigned 16-bit value and cast to ModuleType here;
			// insert and update convert it back through int to ushort.
			dho.AccountingModule = (ModuleType)EntityDLO.GetUInt16(record, currentColumn++);
			// Five segments of three columns each consume 15 columns, SegLength1 through
			// SegmentSeparator5, filling AccountSegments indexes 0 to 4.
			for (int i = 0; i < 5; ++i)
			{
				dho.AccountSegments[i].Length = (int)EntityDLO.GetUInt32(record, currentColumn++);
				dho.AccountSegments[i].Name = EntityDLO.GetString(record, currentColumn++);
				dho.AccountSegments[i].Separator = EntityDLO.GetString(record, currentColumn++);
			}
			dho.BankRecordAccountNumber = (int)EntityDLO.GetUInt32(record, currentColumn++);
			dho.BeginingBalanceEquityAccount = EntityDLO.GetInt32(record, currentColumn++);
			dho.CalendarYear = EntityDLO.GetUInt16(record, currentColumn++);
			dho.CashAccount = EntityDLO.GetInt32(record, currentColumn++);
			dho.ContainInventoryCostItems = EntityDLO.GetBooleanByte(record, currentColumn++);
			dho.CurrentPeriod = EntityDLO.GetUInt16(record, currentColumn++);
			dho.DateLastPurge = EntityDLO.GetDateTime(record, currentColumn++);
			dho.Guid = EntityDLO.GetGuid(record, currentColumn++);
			// JrnlsNeedPost is one binary column read as a bool array; insert and update send the
			// same array back through AddBinaryParameter.
			dho.JournalsNeededToPost = EntityDLO.GetBinaryBoolArray(record, currentColumn++);
			dho.JournalsPreserved = EntityDLO.GetBooleanByte(record, currentColumn++);
			dho.LastAccount = (int)EntityDLO.GetUInt32(record, currentColumn++);
			dho.LastAccountInTheCashAccountRegister = EntityDLO.GetUInt32(record, currentColumn++);
			dho.LastPostOrderNumber = EntityDLO.GetUInt32(record, currentColumn++);
			dho.LastRecurringRecordNumber = (int)EntityDLO.GetUInt32(record, currentColumn++);
			// The 1099 flags load into the Bits of the objects already on the DHO rather than
			// replacing those objects.
			dho.NeedToPrint1099sForNextYear.Bits = EntityDLO.GetUInt16(record, currentColumn++);
			dho.NeedToPrint1099sForThisYear.Bits = EntityDLO.GetUInt16(record, currentColumn++);
			// GLNeedsPrint1 and then JrnlNeedsPrint1 to 15 are read with the same GetBinaryData
			// call, filling NeedToPrintGL and NeedToPrintJournal indexes 0 to 14.
			dho.NeedToPrintGL.Bits = EntityDLO.GetBinaryData(record, currentColumn++, 6);
			for (int i = 0; i < 15; ++i)
			{
				dho.NeedToPrintJournal[i].Bits = EntityDLO.GetBinaryData(record, currentColumn++, 6);
			}
			dho.NeedToPrintW2sNextYear = EntityDLO.GetBooleanByte(record, currentColumn++);
			dho.NeedToPrintW2sThisYear = EntityDLO.GetBooleanByte(record, currentColumn++);
			dho.NumberOfPeriodsInYear = EntityDLO.GetUInt16(record, currentColumn++);
			dho.OldestPO = EntityDLO.GetDateTime(record, currentColumn++);
			dho.OldestQuote = EntityDLO.GetDateTime(record, currentColumn++);
			dho.OldestUnpostedTransaction = EntityDLO.GetDateTime(record, currentColumn++);
			// 42 periods of two dates each consume 84 columns, Periods0FrmDate through
			// Periods41ToDate, with Periods index i matching the number in the column name.
			for (int i = 0; i < 42; ++i)
			{
				dho.Periods[i].From = EntityDLO.GetDateTime(record, currentColumn++);
				dho.Periods[i].To = EntityDLO.GetDateTime(record, currentColumn++);
			}
			dho.PriorPeriod = EntityDLO.GetUInt16(record, currentColumn++);
			dho.RegisterFilter = EntityDLO.GetUInt16(record, currentColumn++);
			
			// The revision lands in MyRevision.RevisionNumber, the value the insert and update
			// paths later write back one higher.
			dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);

			dho.RoundAccountNumber = EntityDLO.GetInt32(record, currentColumn++);
			dho.RunBatchCosting = EntityDLO.GetByte(record, currentColumn++);
			dho.SortType = EntityDLO.GetUInt16(record, currentColumn++);
			// Unposted_Jrnl1 to Unposted_Jrnl15 fill UnpostedJournalTypes indexes 0 to 14.
			for (int i = 0; i < 15; ++i)
			{
				dho.UnpostedJournalTypes[i] = EntityDLO.GetUInt16(record, currentColumn++);
			}
			dho.Version = EntityDLO.GetString(record, currentColumn++);
			dho.YearlyGLPrintedNextYear = EntityDLO.GetBooleanByte(record, currentColumn++);
			dho.YearlyGLPrintedThisYear = EntityDLO.GetBooleanByte(record, currentColumn++);

			// HasPurgedTrx is read as a bool array and written back through AddBinaryParameter.
			dho.HasPurgedTrx = EntityDLO.GetBinaryBoolArray(record, currentColumn++);
			dho.ArchivedDateLastPurge = EntityDLO.GetDateTime(record, currentColumn++);

		    // Set only after every assignment above, so the freshly loaded values count as the
		    // DHO's unchanged state.
		    dho.IsUnchanged = true;
	    }
	    else
	    {
		    // Thrown only after the base class has already read its columns.
		    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
	    }
	}
	#endregion

	/// <summary>
	/// Builds the column list for a group: the base's columns, then ", " only when the base
	/// returned text, then this class's columns. When the base returns null, null plus a string in
	/// C# is just the string, so the list starts cleanly.
	/// </summary>
	protected override string SelectFieldsForGroup(int groupNumber)
	{
	    string result = base.SelectFieldsForGroup(groupNumber);
	    if (null != result && 0 < result.Length)
	    {
		result += ", ";
	    }
	    if (groupNumber == 0)
	    {
		// 164 quoted columns in exactly the order FillDHOFromReader consumes them; adding,
		// removing or moving one here without the same change there shifts every later value into
		// the wrong property.
		result += @"""AcctgModule"", ""SegLength1"", ""SegmentName1"", ""SegmentSeparator1"", ""SegLength2"", ""SegmentName2"", ""SegmentSeparator2"", ""SegLength3"", ""SegmentName3"", ""SegmentSeparator3"", ""SegLength4" +
			@""", ""SegmentName4"", ""SegmentSeparator4"", ""SegLength5"", ""SegmentName5"", ""SegmentSeparator5"", ""BankRecAcntRecNum"", ""BBEquityAcctRecNum"", ""CalendarYear"", ""CashAcnt"", ""ContainsInvCostItems"", ""CurrentPeriod" +
			@""", ""DateLastPurge"", ""GUID"", ""JrnlsNeedPost"", ""JrnlsPreserved"", ""LastActRecAcctRecNum"", ""LastAcntCashAcntReg"", ""LastPostOrderNumber"", ""LastRecurNum"", ""Ten99UnprntedNxtYr"", ""Ten99UnprntedThsYr""" +
			@", ""GLNeedsPrint1"", ""JrnlNeedsPrint1"", ""JrnlNeedsPrint2"", ""JrnlNeedsPrint3"", ""JrnlNeedsPrint4"", ""JrnlNeedsPrint5"", ""JrnlNeedsPrint6"", ""JrnlNeedsPrint7"", ""JrnlNeedsPrint8"", ""JrnlNeedsPrint9"", ""JrnlNeedsPrint10" +
			@""", ""JrnlNeedsPrint11"", ""JrnlNeedsPrint12"", ""JrnlNeedsPrint13"", ""JrnlNeedsPrint14"", ""JrnlNeedsPrint15"", ""W2UnprintedNxtYr"", ""W2UnprintedThsYr"", ""NumMonthInYr"", ""OldestPO"", ""OldestQuote"", ""OldestUnPostedTrx"", " +
			@"""Periods0FrmDate"", ""Periods0ToDate"", ""Periods1FrmDate"", ""Periods1ToDate"", ""Periods2FrmDate"", ""Periods2ToDate"", ""Periods3FrmDate"", ""Periods3ToDate"", ""Periods4FrmDate"", ""Periods4ToDate"", ""Periods5FrmDate"", " +
			@"""Periods5ToDate"", ""Periods6FrmDate"", ""Periods6ToDate"", ""Periods7FrmDate"", ""Periods7ToDate"", ""Periods8FrmDate"", ""Periods8ToDate"", ""Periods9FrmDate"", ""Periods9ToDate"", ""Periods10FrmDate"", ""Periods10ToDate"", " +
			@"""Periods11FrmDate"", ""Periods11ToDate"", ""Periods12FrmDate"", ""Periods12ToDate"", ""Periods13FrmDate"", ""Periods13ToDate"", ""Periods14FrmDate"", ""Periods14ToDate"", ""Periods15FrmDate"", ""Periods15ToDate"", ""Periods16FrmDate"", " +
			@"""Periods16ToDate"", ""Periods17FrmDate"", ""Periods17ToDate"", ""Periods18FrmDate"", ""Periods18ToDate"", ""Periods19FrmDate"", ""Periods19ToDate"", ""Periods20FrmDate"", ""Periods20ToDate"", ""Periods21FrmDate"", ""Periods21ToDate"", " +
			@"""Periods22FrmDate"", ""Periods22ToDate"", ""Periods23FrmDate"", ""Periods23ToDate"", ""Periods24FrmDate"", ""Periods24ToDate"", ""Periods25FrmDate"", ""Periods25ToDate"", ""Periods26FrmDate"", ""Periods26ToDate"", ""Periods27FrmDate"", " +
			@"""Periods27ToDate"", ""Periods28FrmDate"", ""Periods28ToDate"", ""Periods29FrmDate"", ""Periods29ToDate"", ""Periods30FrmDate"", ""Periods30ToDate"", ""Periods31FrmDate"", ""Periods31ToDate"", ""Periods32FrmDate"", ""Periods32ToDate"", " +
			@"""Periods33FrmDate"", ""Periods33ToDate"", ""Periods34FrmDate"", ""Periods34ToDate"", ""Periods35FrmDate"", ""Periods35ToDate"", ""Periods36FrmDate"", ""Periods36ToDate"", ""Periods37FrmDate"", ""Periods37ToDate"", ""Periods38FrmDate"", " +
			@"""Periods38ToDate"", ""Periods39FrmDate"", ""Periods39ToDate"", ""Periods40FrmDate"", ""Periods40ToDate"", ""Periods41FrmDate"", ""Periods41ToDate"", ""PriorPeriod"", ""RegisterFilter"", ""LastUpdateCounter"", ""RoundAcctRecNum"", " +
			@"""RunBatchCosting"", ""SortType"", ""Unposted_Jrnl1"", ""Unposted_Jrnl2"", ""Unposted_Jrnl3"", ""Unposted_Jrnl4"", ""Unposted_Jrnl5"", ""Unposted_Jrnl6"", ""Unposted_Jrnl7"", ""Unposted_Jrnl8"", ""Unposted_Jrnl9"", " +
			@"""Unposted_Jrnl10"", ""Unposted_Jrnl11"", ""Unposted_Jrnl12"", ""Unposted_Jrnl13"", ""Unposted_Jrnl14"", ""Unposted_Jrnl15"", ""Version"", ""YrlyGLPrintedNxtYr"", ""YrlyGLPrintedThsYr"", ""HasPurgedTrx"", ""ArchDateLastPurge""";
	    }
	    else
	    {
		    // Unsupported groups throw rather than returning the base list alone.
		    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
	    }
	    return result;
	}


	/// <summary>
	/// Add the parameters to the command to insert the GLPeriods to the database
	/// </summary>
	/// <param name="command">The IDbCommand to add the parameters to</param>
	/// <param name="dbOperation">The database operation to add the group to.</param>
	protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
	{
	    // The base adds its parameters first; this class's parameters follow in its own fixed
	    // order.
	    base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
	    IDbDataParameter parameter;

	    GLPeriodsDHO dho = (GLPeriodsDHO)baseDHO;

	    // ModuleType is converted through int to ushort to match the UInt16 DbType.
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, (ushort)(int)dho.AccountingModule);
	    parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
	    // Insert passes RevisionNumber + 1 as the value, e.g. 7 becomes 8, while update passes the
	    // current number and lets the SQL add one; both store one more than the in-memory
	    // revision.
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Version", DbType.String, dho.Version);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CurrentPeriod", DbType.UInt16, (ushort)dho.CurrentPeriod);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":NumMonthInYr", DbType.UInt16, (ushort)dho.NumberOfPeriodsInYear);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastActRecAcctRecNum", DbType.UInt32, (uint)dho.LastAccount);
	    // Parameter names are numbered 1 to 15 while UnpostedJournalTypes is indexed 0 to 14,
	    // hence j - 1.
	    for (int j = 1; j <= 15; ++j)
	    {
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":Unposted_Jrnl{0}", j), DbType.UInt16, dho.UnpostedJournalTypes[j - 1]);
	    }
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":YrlyGLPrintedThsYr", DbType.Byte, dho.YearlyGLPrintedThisYear);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":YrlyGLPrintedNxtYr", DbType.Byte, dho.YearlyGLPrintedNextYear);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PriorPeriod", DbType.UInt16, dho.PriorPeriod);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CalendarYear", DbType.UInt16, (ushort)dho.CalendarYear);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":W2UnprintedThsYr", DbType.Byte, dho.NeedToPrintW2sThisYear);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":W2UnprintedNxtYr", DbType.Byte, dho.NeedToPrintW2sNextYear);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Ten99UnprntedThsYr", DbType.UInt16, dho.NeedToPrint1099sForThisYear.Bits);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Ten99UnprntedNxtYr", DbType.UInt16, dho.NeedToPrint1099sForNextYear.Bits);
	    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, ":JrnlsNeedPost", dho.JournalsNeededToPost);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlsPreserved", DbType.Byte, dho.JournalsPreserved);
	    // The bound is inclusive, so i runs 0 to 41 for all 42 periods, and the names use the same
	    // zero-based number as the array.
	    for (int i = 0; i <= 41; ++i)
	    {
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":Periods{0}FrmDate", i), DbType.Date, dho.Periods[i].From);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":Periods{0}ToDate", i), DbType.Date, dho.Periods[i].To);
	    }
	    // JrnlNeedsPrint names run 1 to 15 and map to NeedToPrintJournal indexes 0 to 14.
	    for (int i = 1; i <= 15; ++i)
	    {
		    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, String.Format(":JrnlNeedsPrint{0}", i), dho.NeedToPrintJournal[i - 1].Bits);
	    }
	    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, ":GLNeedsPrint1", dho.NeedToPrintGL.Bits);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoundAcctRecNum", DbType.Int32, dho.RoundAccountNumber);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastRecurNum", DbType.UInt32, (uint)dho.LastRecurringRecordNumber);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldestUnPostedTrx", DbType.Date, dho.OldestUnpostedTransaction);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldestQuote", DbType.Date, dho.OldestQuote);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldestPO", DbType.Date, dho.OldestPO);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastPostOrderNumber", DbType.UInt32, dho.LastPostOrderNumber);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RunBatchCosting", DbType.Byte, (byte)dho.RunBatchCosting);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":BankRecAcntRecNum", DbType.UInt32, (uint)dho.BankRecordAccountNumber);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ContainsInvCostItems", DbType.Byte, dho.ContainInventoryCostItems);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DateLastPurge", DbType.Date, dho.DateLastPurge);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":BBEquityAcctRecNum", DbType.Int32, dho.BeginingBalanceEquityAccount);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CashAcnt", DbType.Int32, dho.CashAccount);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RegisterFilter", DbType.UInt16, (ushort)dho.RegisterFilter);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":SortType", DbType.UInt16, (ushort)dho.SortType);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastAcntCashAcntReg", DbType.UInt32, dho.LastAccountInTheCashAccountRegister);
	    // Segment names run 1 to 5 over AccountSegments indexes 0 to 4; each segment adds three
	    // parameters, length, name and separator.
	    for (int i = 1; i <= 5; ++i)
	    {
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":SegLength{0}", i), DbType.UInt32, (uint)dho.AccountSegments[i - 1].Length);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":SegmentName{0}", i), DbType.String, dho.AccountSegments[i - 1].Name);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":SegmentSeparator{0}", i), DbType.String, dho.AccountSegments[i - 1].Separator);
	    }
	    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, ":HasPurgedTrx", dho.HasPurgedTrx);
	    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ArchDateLastPurge", DbType.Date, dho.ArchivedDateLastPurge);
	}

	/// <summary>
	/// Adds one parameter per ? placeholder in GetUpdateColumnsForGroup, in the same order; both
	/// lists hold 164 entries for group 0 and must be changed together.
	/// </summary>
	protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
	    bool isReusingCmd)
	{
	    base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
	    IDbDataParameter parameter;

	    GLPeriodsDHO dho = (GLPeriodsDHO)baseDHO;
	    // Only group 0 gets parameters; the base's parameters have already been added before an
	    // unsupported group throws.
	    if (groupNumber == 0)
	    {
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, (ushort)(int)dho.AccountingModule);
		    parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
		    // The current revision is passed unchanged because the SET clause writes ?+1, e.g. a
		    // loaded revision of 7 is stored as 8.
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Version", DbType.String, dho.Version);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CurrentPeriod", DbType.UInt16, (ushort)dho.CurrentPeriod);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":NumMonthInYr", DbType.UInt16, (ushort)dho.NumberOfPeriodsInYear);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastActRecAcctRecNum", DbType.UInt32, (uint)dho.LastAccount);
		    for (int j = 1; j <= 15; ++j)
		    {
			    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":Unposted_Jrnl{0}", j), DbType.UInt16, dho.UnpostedJournalTypes[j - 1]);
		    }
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":YrlyGLPrintedThsYr", DbType.Byte, dho.YearlyGLPrintedThisYear);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":YrlyGLPrintedNxtYr", DbType.Byte, dho.YearlyGLPrintedNextYear);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":PriorPeriod", DbType.UInt16, dho.PriorPeriod);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CalendarYear", DbType.UInt16, (ushort)dho.CalendarYear);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":W2UnprintedThsYr", DbType.Byte, dho.NeedToPrintW2sThisYear);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":W2UnprintedNxtYr", DbType.Byte, dho.NeedToPrintW2sNextYear);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Ten99UnprntedThsYr", DbType.UInt16, dho.NeedToPrint1099sForThisYear.Bits);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Ten99UnprntedNxtYr", DbType.UInt16, dho.NeedToPrint1099sForNextYear.Bits);
		    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, ":JrnlsNeedPost", dho.JournalsNeededToPost);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":JrnlsPreserved", DbType.Byte, dho.JournalsPreserved);
		    for (int i = 0; i <= 41; ++i)
		    {
			    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":Periods{0}FrmDate", i), DbType.Date, dho.Periods[i].From);
			    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":Periods{0}ToDate", i), DbType.Date, dho.Periods[i].To);
		    }
		    for (int i = 1; i <= 15; ++i)
		    {
			    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, String.Format(":JrnlNeedsPrint{0}", i), dho.NeedToPrintJournal[i - 1].Bits);
		    }
		    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, ":GLNeedsPrint1", dho.NeedToPrintGL.Bits);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RoundAcctRecNum", DbType.Int32, dho.RoundAccountNumber);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastRecurNum", DbType.UInt32, (uint)dho.LastRecurringRecordNumber);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldestUnPostedTrx", DbType.Date, dho.OldestUnpostedTransaction);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldestQuote", DbType.Date, dho.OldestQuote);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":OldestPO", DbType.Date, dho.OldestPO);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastPostOrderNumber", DbType.UInt32, dho.LastPostOrderNumber);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RunBatchCosting", DbType.Byte, (byte)dho.RunBatchCosting);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":BankRecAcntRecNum", DbType.UInt32, (uint)dho.BankRecordAccountNumber);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ContainsInvCostItems", DbType.Byte, dho.ContainInventoryCostItems);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":DateLastPurge", DbType.Date, dho.DateLastPurge);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":BBEquityAcctRecNum", DbType.Int32, dho.BeginingBalanceEquityAccount);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":CashAcnt", DbType.Int32, dho.CashAccount);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":RegisterFilter", DbType.UInt16, (ushort)dho.RegisterFilter);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":SortType", DbType.UInt16, (ushort)dho.SortType);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastAcntCashAcntReg", DbType.UInt32, dho.LastAccountInTheCashAccountRegister);
		    // Same 1-based names over 0-based AccountSegments as the insert path, three parameters
		    // per segment.
		    for (int i = 1; i <= 5; ++i)
		    {
			    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":SegLength{0}", i), DbType.UInt32, (uint)dho.AccountSegments[i - 1].Length);
			    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":SegmentName{0}", i), DbType.String, dho.AccountSegments[i - 1].Name);
			    parameter = EntityDLO.AddParameter(command, isReusingCmd, String.Format(":SegmentSeparator{0}", i), DbType.String, dho.AccountSegments[i - 1].Separator);
		    }
		    parameter = EntityDLO.AddBinaryParameter(command, isReusingCmd, ":HasPurgedTrx", dho.HasPurgedTrx);
		    parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ArchDateLastPurge", DbType.Date, dho.ArchivedDateLastPurge);
	    }
	    else
	    {
		    // Thrown after the base call has already added its parameters to the command.
		    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
	    }
	}

	/// <summary>
	/// Builds the SET list with ? placeholders, joined to the base's list with ", " when the base
	/// returned text, the same way SelectFieldsForGroup joins its lists.
	/// </summary>
	protected override string GetUpdateColumnsForGroup(int groupNumber)
	{
	    string result = base.GetUpdateColumnsForGroup(groupNumber);
	    if (null != result && 0 < result.Length)
	    {
		result += ", ";
	    }
	    if (groupNumber == 0)
	    {
		// LastUpdateCounter is the only column set to an expression, ?+1, so the stored revision
		// always moves one above the value AddUpdateCommandParametersForDHO supplies.
		result += @"""AcctgModule"" = ?, ""GUID"" = ?, ""LastUpdateCounter"" = ?+1, ""Version"" = ?, ""CurrentPeriod"" = ?, ""NumMonthInYr"" = ?, ""LastActRecAcctRecNum"" = ?, " +
			@"""Unposted_Jrnl1"" = ?, ""Unposted_Jrnl2"" = ?, ""Unposted_Jrnl3"" = ?, ""Unposted_Jrnl4"" = ?, ""Unposted_Jrnl5"" = ?, ""Unposted_Jrnl6"" = ?, ""Unposted_Jrnl7"" = ?, ""Unposted_Jrnl8"" = ?, ""Unposted_Jrnl9"" = ?, ""Unposted_Jrnl10"" = " +
			@"?, ""Unposted_Jrnl11"" = ?, ""Unposted_Jrnl12"" = ?, ""Unposted_Jrnl13"" = ?, ""Unposted_Jrnl14"" = ?, ""Unposted_Jrnl15"" = ?, ""YrlyGLPrintedThsYr"" = ?, ""YrlyGLPrintedNxtYr"" = ?, ""PriorPeriod"" = ?, ""CalendarYear"" = ?, " +
			@"""W2UnprintedThsYr"" = ?, ""W2UnprintedNxtYr"" = ?, ""Ten99UnprntedThsYr"" = ?, ""Ten99UnprntedNxtYr"" = ?, ""JrnlsNeedPost"" = ?, ""JrnlsPreserved"" = ?, ""Periods0FrmDate"" = ?, ""Periods0ToDate"" = ?, ""Periods1FrmDate"" = ?, " +
			@"""Periods1ToDate"" = ?, ""Periods2FrmDate"" = ?, ""Periods2ToDate"" = ?, ""Periods3FrmDate"" = ?, ""Periods3ToDate"" = ?, ""Periods4FrmDate"" = ?, ""Periods4ToDate"" = ?, ""Periods5FrmDate"" = ?, ""Periods5ToDate"" = ?, " +
			@"""Periods6FrmDate"" = ?, ""Periods6ToDate"" = ?, ""Periods7FrmDate"" = ?, ""Periods7ToDate"" = ?, ""Periods8FrmDate"" = ?, ""Periods8ToDate"" = ?, ""Periods9FrmDate"" = ?, ""Periods9ToDate"" = ?, ""Periods10FrmDate"" = ?, " +
			@"""Periods10ToDate"" = ?, ""Periods11FrmDate"" = ?, ""Periods11ToDate"" = ?, ""Periods12FrmDate"" = ?, ""Periods12ToDate"" = ?, ""Periods13FrmDate"" = ?, ""Periods13ToDate"" = ?, ""Periods14FrmDate"" = ?, " +
			@"""Periods14ToDate"" = ?, ""Periods15FrmDate"" = ?, ""Periods15ToDate"" = ?, ""Periods16FrmDate"" = ?, ""Periods16ToDate"" = ?, ""Periods17FrmDate"" = ?, ""Periods17ToDate"" = ?, ""Periods18FrmDate"" = ?, ""Periods18ToDate"" = ?, " +
			@"""Periods19FrmDate"" = ?, ""Periods19ToDate"" = ?, ""Periods20FrmDate"" = ?, ""Periods20ToDate"" = ?, ""Periods21FrmDate"" = ?, ""Periods21ToDate"" = ?, ""Periods22FrmDate"" = ?, ""Periods22ToDate"" = ?, ""Periods23FrmDate"" = ?, " +
			@"""Periods23ToDate"" = ?, ""Periods24FrmDate"" = ?, ""Periods24ToDate"" = ?, ""Periods25FrmDate"" = ?, ""Periods25ToDate"" = ?, ""Periods26FrmDate"" = ?, ""Periods26ToDate"" = ?, ""Periods27FrmDate"" = ?, ""Periods27ToDate"" = ?, " +
			@"""Periods28FrmDate"" = ?, ""Periods28ToDate"" = ?, ""Periods29FrmDate"" = ?, ""Periods29ToDate"" = ?, ""Periods30FrmDate"" = ?, ""Periods30ToDate"" = ?, ""Periods31FrmDate"" = ?, ""Periods31ToDate"" = ?, ""Periods32FrmDate"" = ?, " +
			@"""Periods32ToDate"" = ?, ""Periods33FrmDate"" = ?, ""Periods33ToDate"" = ?, ""Periods34FrmDate"" = ?, ""Periods34ToDate"" = ?, ""Periods35FrmDate"" = ?, ""Periods35ToDate"" = ?, ""Periods36FrmDate"" = ?, ""Periods36ToDate"" = ?, " +
			@"""Periods37FrmDate"" = ?, ""Periods37ToDate"" = ?, ""Periods38FrmDate"" = ?, ""Periods38ToDate"" = ?, ""Periods39FrmDate"" = ?, ""Periods39ToDate"" = ?, ""Periods40FrmDate"" = ?, ""Periods40ToDate"" = ?, ""Periods41FrmDate"" = ?, " +
			@"""Periods41ToDate"" = ?, ""JrnlNeedsPrint1"" = ?, ""JrnlNeedsPrint2"" = ?, ""JrnlNeedsPrint3"" = ?, ""JrnlNeedsPrint4"" = ?, ""JrnlNeedsPrint5"" = ?, ""JrnlNeedsPrint6"" = ?, ""JrnlNeedsPrint7"" = ?, ""JrnlNeedsPrint8"" = ?, " +
			@"""JrnlNeedsPrint9"" = ?, ""JrnlNeedsPrint10"" = ?, ""JrnlNeedsPrint11"" = ?, ""JrnlNeedsPrint12"" = ?, ""JrnlNeedsPrint13"" = ?, ""JrnlNeedsPrint14"" = ?, ""JrnlNeedsPrint15"" = ?, ""GLNeedsPrint1"" = ?, ""RoundAcctRecNum"" = ?, " +
			@"""LastRecurNum"" = ?, ""OldestUnPostedTrx"" = ?, ""OldestQuote"" = ?, ""OldestPO"" = ?, ""LastPostOrderNumber"" = ?, ""RunBatchCosting"" = ?, ""BankRecAcntRecNum"" = ?, ""ContainsInvCostItems"" = ?, ""DateLastPurge"" = ?, " +
			@"""BBEquityAcctRecNum"" = ?, ""CashAcnt"" = ?, ""RegisterFilter"" = ?, ""SortType"" = ?, ""LastAcntCashAcntReg"" = ?, ""SegLength1"" = ?, ""SegmentName1"" = ?, ""SegmentSeparator1"" = ?, ""SegLength2"" = ?, ""SegmentName2"" = ?, " +
			@"""SegmentSeparator2"" = ?, ""SegLength3"" = ?, ""SegmentName3"" = ?, ""SegmentSeparator3"" = ?, ""SegLength4"" = ?, ""SegmentName4"" = ?, ""SegmentSeparator4"" = ?, ""SegLength5"" = ?, ""SegmentName5"" = ?, ""SegmentSeparator5"" = ?, " +
			@"""HasPurgedTrx"" = ?, ""ArchDateLastPurge"" = ?";
	    }
	    else
	    {
		    // Other groups throw, matching the select and parameter methods.
		    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
	    }
	    return result;
	}


	/// <summary>
	/// Gets the where clause for a query.
	/// </summary>
	protected override string GetWhereClause()
	{
	    // Combines the base clause with a module condition given as fixed text rather than through
	    // WhereFilter.
	    string result = base.GetWhereClause();
	    // The condition is the literal text AcctgModule = 4, with the column name unquoted.
	    string where = "AcctgModule = 4";
	    // A null or empty base clause yields only the module condition; otherwise both are wrapped
	    // and joined, e.g. a base of X = 1 gives (X = 1) AND (AcctgModule = 4).
	    if (null == result || 0 == result.Length)
	    {
		result = where;
	    }
	    else
	    {
		result = String.Format("({0}) AND ({1})", result, where);
	    }
	    return result;
	}
        #endregion

        /// <summary>
        /// Returns the one shared GLPeriodsDLO, creating it on first use with double-checked
        /// locking over s_syncRoot.
        /// </summary>
        public static GLPeriodsDLO Instance
        {
            get
            {
                // Unlocked fast path: once the instance exists, callers return it without taking
                // the lock.
                if (null == s_DLO)
                {
                    lock (s_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance between the first check and acquiring the lock; without
                        // this, two objects could be built.
                        if (null == s_DLO)
                        {
                            s_DLO = new GLPeriodsDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }
    }
}
