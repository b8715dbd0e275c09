/*
 * Reads and writes the single accounts-receivable defaults row of the General_AR table, the row
 * where AcctgModule = 1, and copies it into and out of an ARDefaultsDHO. One lazily created shared
 * instance serves every caller through Instance. A load runs the column list from
 * SelectFieldsForGroup, and FillDHOFromReader then consumes that list in the same order by
 * advancing a shared column index. Saves bind named parameters in AddInsertCommandParametersForDHO
 * or AddUpdateCommandParametersForDHO, and an update pairs those parameters one for one with the
 * placeholder list from GetUpdateColumnsForGroup. The WHERE clause is the fixed module filter with
 * no key terms, loads of more than one key and all deletes throw, and group 0 is the only group
 * accepted.
 */
#pragma warning disable

using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data-layer mapper for the AR defaults record. It supplies the table name, the revision
	/// column, the property-to-column maps, the SQL column lists and the parameter binding that the
	/// ZenvatoDLO base uses to run loads and saves.
	/// </summary>
	public class ARDefaultsDLO : ZenvatoDLO
	{
		#region Public Static DLO Members

		/// <summary>
		/// Shared instance, built on first use with double-checked locking, so every caller gets
		/// the same ARDefaultsDHO mapper.
		/// </summary>
		public static ARDefaultsDLO Instance
		{
			get
			{
				// This unlocked check lets every call after the first return without taking the
				// lock.
				if (s_DLO == null)
				{
					// Two threads can both see null above, so creation is serialized on
					// s_syncRoot.
					lock (s_syncRoot)
					{
						// The check is repeated inside the lock so that the second thread to enter
						// finds the object the first thread built and does not make another.
						if (s_DLO == null)
							s_DLO = new ARDefaultsDLO();
					}
				}
				return s_DLO;
			}
		}

		/// <summary>
		/// Declared volatile so that a thread reading it in the unlocked check sees either null or
		/// the fully constructed object.
		/// </summary>
		private static volatile ARDefaultsDLO s_DLO;
		/// <summary>
		/// Private lock object used only by Instance, so no outside code can take the same lock.
		/// </summary>
		private static readonly object s_syncRoot = new object();

		#endregion

		#region Protected Construction

		/// <summary>
		/// Protected, so outside code obtains the mapper through Instance, while derived classes
		/// can still construct it.
		/// </summary>
		protected ARDefaultsDLO() : base()
		{
		}

		#endregion

		#region ZenvatoDLO Overrides

		/// <summary>
		/// The one table that every generated SELECT, INSERT and UPDATE in this mapper targets.
		/// </summary>
		public override string TableName
		{
			get { return "General_AR"; }
		}

		/// <summary>
		/// Column the base treats as the row revision. The same column is bound from
		/// MyRevision.RevisionNumber on save, incremented on both insert and update, and mapped
		/// from the Revision property in both column-name maps.
		/// </summary>
		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

		/// <summary>
		/// Condition that picks the single AR row. AppendStartOfWhereClause reads it from here, but
		/// GetWhereClause writes the same text as its own literal, so a change here must also be
		/// made there.
		/// </summary>
		protected override string WhereFilter
		{
			get { return "AcctgModule = 1"; }
		}

		/// <summary>
		// Create a DHO of the type supported by this DLO
		/// </summary>
		/// <seealso cref="EntityDLO.CreateDHO()"/>
		/// <returns>A new EntityDHO</returns>
		public override EntityDHO CreateDHO()
		{
			// Returns an empty ARDefaultsDHO, which FillDHOFromReader later casts back and fills.
			// Any other DHO type would fail those casts.
			return new ARDefaultsDHO();
		}

		/// <summary>
		/// Maps an ARDefaultsProperty value to its General_AR column name. The names often differ:
		/// for example, Terms_DiscountDays maps to "Terms_DiscDays" and FinanceChargeRate2 maps to
		/// "BalanceInterestRate2". A property with no case here returns null, and so do the
		/// AgeDefinitions, SalesType, CustomFields and PaymentMethods members, which have no enum
		/// entries in this switch.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			// Stays null when no case matches, so callers must handle a null column name.
			string valueName = null;
			switch((ARDefaultsProperty)value)
			{
				case ARDefaultsProperty.AcctgModule:
					valueName = "AcctgModule";
					break;
				case ARDefaultsProperty.AgeByDueDate:
					valueName = "AgeByDueDate";
					break;
				case ARDefaultsProperty.ARAcctRecNum:
					valueName = "ARAcctRecordNumber";
					break;
				case ARDefaultsProperty.CashAcntRecNum:
					valueName = "CashAcntRecordNumber";
					break;
				case ARDefaultsProperty.CreditStatus:
					valueName = "CreditStatus";
					break;
				case ARDefaultsProperty.DefaultSalesAccount:
					valueName = "DefSalesAcctRecNum";
					break;
				case ARDefaultsProperty.DepositDateOptions:
					valueName = "DepositDateOptions";
					break;
				case ARDefaultsProperty.DiscAcntRecNum:
					valueName = "DiscAcntRecordNumber";
					break;
				case ARDefaultsProperty.FinanceChargeBalance1:
					valueName = "BalanceInterestRate1";
					break;
				case ARDefaultsProperty.FinanceChargeDaysOverdue:
					valueName = "IntOverdueDays";
					break;
				case ARDefaultsProperty.FinanceChargeRate1:
					valueName = "BracketInterestRate1";
					break;
				case ARDefaultsProperty.FinanceChargeRate2:
					valueName = "BalanceInterestRate2";
					break;
				case ARDefaultsProperty.FinanceChargeRevenueAcntNumber:
					valueName = "IntRevenuePostAcnt";
					break;
				case ARDefaultsProperty.FinanceChargesOnFinanceCharges:
					valueName = "IntOnInt";
					break;
				// FinanceChargeWarningMessage and FinChargeMessage both resolve to the one
				// FinChargeMessage column.
				case ARDefaultsProperty.FinanceChargeWarningMessage:
					valueName = "FinChargeMessage";
					break;
				case ARDefaultsProperty.FinChargeMessage:
					valueName = "FinChargeMessage";
					break;
				// The column name carries an "sz" prefix that the property name does not, so the
				// two cannot be matched by name.
				case ARDefaultsProperty.FinChrgShowAs:
					valueName = "szFinChrgShowAs";
					break;
				// The column is upper-case GUID. It is also the key column that
				// LookupKeyColumnNames returns for Guid keys.
				case ARDefaultsProperty.Guid:
					valueName = "GUID";
					break;
				case ARDefaultsProperty.LastAccountUsed:
					valueName = "LastAccountUsed";
					break;
				case ARDefaultsProperty.MinimumFinanceCharge:
					valueName = "IntMinimumCharge";
					break;
				case ARDefaultsProperty.NextInvoice:
					valueName = "NextInvoice";
					break;
				case ARDefaultsProperty.PrintFinanceChargeWarningMessage:
					valueName = "PrtIntWarn";
					break;
				case ARDefaultsProperty.PrintStmntZero:
					valueName = "PrintStmntZero";
					break;
				case ARDefaultsProperty.PrtCompName:
					valueName = "PrtCompName";
					break;
				case ARDefaultsProperty.RecentMethod:
					valueName = "RecentMethodDesc";
					break;
				// Revision maps to the same counter column that RevisionColumnNames reports.
				case ARDefaultsProperty.Revision:
					valueName = "LastUpdateCounter";
					break;
				case ARDefaultsProperty.StmntAge:
					valueName = "StmntAge";
					break;
				case ARDefaultsProperty.StmntForAnyAct:
					valueName = "StmntForAnyAct";
					break;
				case ARDefaultsProperty.StmntMin:
					valueName = "StmntMin";
					break;
				case ARDefaultsProperty.StmntMinus:
					valueName = "StmntMinus";
					break;
				case ARDefaultsProperty.StmntOld:
					valueName = "StmntOld";
					break;
				case ARDefaultsProperty.StmntPlus:
					valueName = "StmntPlus";
					break;
				case ARDefaultsProperty.TaxAcntRecNum:
					valueName = "TaxAcntRecordNumber";
					break;
				case ARDefaultsProperty.Terms_DueDays:
					valueName = "Terms_DueDays";
					break;
				case ARDefaultsProperty.Terms_DiscountDays:
					valueName = "Terms_DiscDays";
					break;
				case ARDefaultsProperty.Terms_DiscountPercent:
					valueName = "Terms_DiscountPcnt";
					break;
				case ARDefaultsProperty.Terms_CreditLimit:
					valueName = "Terms_CreditLimit";
					break;
				case ARDefaultsProperty.Terms_ChargeInterest:
					valueName = "Terms_ChgInterest";
					break;
				case ARDefaultsProperty.Terms_IsCOD:
					valueName = "Terms_COD";
					break;
				case ARDefaultsProperty.Terms_IsPrepay:
					valueName = "Terms_Prepay";
					break;
				case ARDefaultsProperty.Terms_DayIsActual:
					valueName = "TermsDaysAreActual";
					break;
				case ARDefaultsProperty.Terms_IsDueMonthEnd:
					valueName = "TermsDueAtMonthEnd";
					break;
				// The three merchant entries reach into the nested MerchantInfo object. The length
				// columns MerchantIdLength and MerchantKeyLength have no enum entries here.
				case ARDefaultsProperty.MerchantInfo_KmsKeyId:
					valueName = "MerchantKmsKeyId";
					break;
				case ARDefaultsProperty.MerchantInfo_Id:
					valueName = "MerchantId";
					break;
				case ARDefaultsProperty.MerchantInfo_Key:
					valueName = "MerchantKey";
					break;
				case ARDefaultsProperty.CreditStatusMsg:
					valueName = "CreditStatusMsg";
					break;
				case ARDefaultsProperty.NextCCM:
					valueName = "NextCCM";
					break;
				case ARDefaultsProperty.NextQuote:
					valueName = "NextQuote";
					break;
				case ARDefaultsProperty.NextProposal:
					valueName = "NextProposal";
					break;
				case ARDefaultsProperty.NextSO:
					valueName = "NextSO";
					break;
				case ARDefaultsProperty.NextEmailCCM:
					valueName = "NextEmailCCM";
					break;
				case ARDefaultsProperty.NextEmailInvoice:
					valueName = "NextEmailInvoice";
					break;
				case ARDefaultsProperty.NextEmailQuote:
					valueName = "NextEmailQuote";
					break;
				case ARDefaultsProperty.DefTaxCode:
					valueName = "DefTaxCode";
					break;
				case ARDefaultsProperty.DefPrtStatementType:
					valueName = "DefPrtStatementType";
					break;
			}
			// Returns the mapped column name, or null for an unmatched value.
			return valueName;
		}

		/// <summary>
		/// Same mapping as ColumnNameFromEnum, keyed by property-name string instead. The match is
		/// case-sensitive, and a null or unknown name matches no case and returns null. The key for
		/// the module column is "AccountingModule", the DHO property name, not "AcctgModule" as in
		/// the enum.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string valueName = null;
			switch (propertyName)
			{
				// The only entry whose string key differs from the matching enum member name; both
				// resolve to the AcctgModule column.
				case "AccountingModule":
					valueName = "AcctgModule";
					break;
				case "AgeByDueDate":
					valueName = "AgeByDueDate";
					break;
				case "ARAcctRecNum":
					valueName = "ARAcctRecordNumber";
					break;
				case "CashAcntRecNum":
					valueName = "CashAcntRecordNumber";
					break;
				case "CreditStatus":
					valueName = "CreditStatus";
					break;
				case "DefaultSalesAccount":
					valueName = "DefSalesAcctRecNum";
					break;
				case "DepositDateOptions":
					valueName = "DepositDateOptions";
					break;
				case "DiscAcntRecNum":
					valueName = "DiscAcntRecordNumber";
					break;
				case "FinanceChargeBalance1":
					valueName = "BalanceInterestRate1";
					break;
				case "FinanceChargeDaysOverdue":
					valueName = "IntOverdueDays";
					break;
				case "FinanceChargeRate1":
					valueName = "BracketInterestRate1";
					break;
				case "FinanceChargeRate2":
					valueName = "BalanceInterestRate2";
					break;
				case "FinanceChargeRevenueAcntNumber":
					valueName = "IntRevenuePostAcnt";
					break;
				case "FinanceChargesOnFinanceCharges":
					valueName = "IntOnInt";
					break;
				// Like the enum map, two property names share the one FinChargeMessage column.
				case "FinanceChargeWarningMessage":
					valueName = "FinChargeMessage";
					break;
				case "FinChargeMessage":
					valueName = "FinChargeMessage";
					break;
				case "FinChrgShowAs":
					valueName = "szFinChrgShowAs";
					break;
				case "Guid":
					valueName = "GUID";
					break;
				case "LastAccountUsed":
					valueName = "LastAccountUsed";
					break;
				case "MinimumFinanceCharge":
					valueName = "IntMinimumCharge";
					break;
				case "NextInvoice":
					valueName = "NextInvoice";
					break;
				case "PrintFinanceChargeWarningMessage":
					valueName = "PrtIntWarn";
					break;
				case "PrintStmntZero":
					valueName = "PrintStmntZero";
					break;
				case "PrtCompName":
					valueName = "PrtCompName";
					break;
				case "RecentMethod":
					valueName = "RecentMethodDesc";
					break;
				case "Revision":
					valueName = "LastUpdateCounter";
					break;
				case "StmntAge":
					valueName = "StmntAge";
					break;
				case "StmntForAnyAct":
					valueName = "StmntForAnyAct";
					break;
				case "StmntMin":
					valueName = "StmntMin";
					break;
				case "StmntMinus":
					valueName = "StmntMinus";
					break;
				case "StmntOld":
					valueName = "StmntOld";
					break;
				case "StmntPlus":
					valueName = "StmntPlus";
					break;
				case "TaxAcntRecNum":
					valueName = "TaxAcntRecordNumber";
					break;
				case "Terms_DueDays":
					valueName = "Terms_DueDays";
					break;
				case "Terms_DiscountDays":
					valueName = "Terms_DiscDays";
					break;
				case "Terms_DiscountPercent":
					valueName = "Terms_DiscountPcnt";
					break;
				case "Terms_CreditLimit":
					valueName = "Terms_CreditLimit";
					break;
				case "Terms_ChargeInterest":
					valueName = "Terms_ChgInterest";
					break;
				case "Terms_IsCOD":
					valueName = "Terms_COD";
					break;
				case "Terms_IsPrepay":
					valueName = "Terms_Prepay";
					break;
				case "Terms_DayIsActual":
					valueName = "TermsDaysAreActual";
					break;
				case "Terms_IsDueMonthEnd":
					valueName = "TermsDueAtMonthEnd";
					break;
				// The merchant entries use the underscore-joined names, for example
				// "MerchantInfo_Id", rather than a dotted path to the nested object.
				case "MerchantInfo_KmsKeyId":
					valueName = "MerchantKmsKeyId";
					break;
				case "MerchantInfo_Id":
					valueName = "MerchantId";
					break;
				case "MerchantInfo_Key":
					valueName = "MerchantKey";
					break;
				case "CreditStatusMsg":
					valueName = "CreditStatusMsg";
					break;
				case "NextCCM":
					valueName = "NextCCM";
					break;
				case "NextQuote":
					valueName = "NextQuote";
					break;
				case "NextProposal":
					valueName = "NextProposal";
					break;
				case "NextSO":
					valueName = "NextSO";
					break;
				case "NextEmailCCM":
					valueName = "NextEmailCCM";
					break;
				case "NextEmailInvoice":
					valueName = "NextEmailInvoice";
					break;
				case "NextEmailQuote":
					valueName = "NextEmailQuote";
					break;
				case "DefTaxCode":
					valueName = "DefTaxCode";
					break;
				case "DefPrtStatementType":
					valueName = "DefPrtStatementType";
					break;
			}
			return valueName;
		}

		/// <summary>
		/// Builds one parameter from the DHO's current value of the property named in sortOrder and
		/// adds it to command under parameterName. The DbType, size, precision and scale match what
		/// insert and update use for the same column. Passing a DHO that is not an ARDefaultsDHO
		/// fails at the cast. A property with no case throws before anything is added to the
		/// command.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			ARDefaultsDHO myDHO = (ARDefaultsDHO) dho;

			// The parameter is created before the switch but attached only after it, so the
			// throwing default branch leaves the command's parameter list unchanged.
			IDbDataParameter param = command.CreateParameter();
			switch ((ARDefaultsProperty)sortOrder.Property)
			{
				// The module number is sent as an unsigned 16-bit value, the same type
				// FillDHOFromReader reads it with.
				case ARDefaultsProperty.AcctgModule:
					param.Value = myDHO.AccountingModule;
					param.DbType = DbType.UInt16;
					break;
				// Flags read through GetBooleanByte are sent back as single Byte values.
				case ARDefaultsProperty.AgeByDueDate:
					param.Value = myDHO.AgeByDueDate;
					param.DbType = DbType.Byte;
					break;
				// Record-number properties hold int but are typed UInt32 here, matching the
				// unsigned column read.
				case ARDefaultsProperty.ARAcctRecNum:
					param.Value = myDHO.ARAcctRecNum;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.CashAcntRecNum:
					param.Value = myDHO.CashAcntRecNum;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.CreditStatus:
					param.Value = myDHO.CreditStatus;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.DefaultSalesAccount:
					param.Value = myDHO.DefaultSalesAccount;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.DepositDateOptions:
					param.Value = myDHO.DepositDateOptions;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.DiscAcntRecNum:
					param.Value = myDHO.DiscAcntRecNum;
					param.DbType = DbType.UInt32;
					break;
				// Every money or rate value in this mapper uses precision 39 and scale 19; keep
				// that pair in step with the insert and update bindings.
				case ARDefaultsProperty.FinanceChargeBalance1:
					param.Value = myDHO.FinanceChargeBalance1;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.FinanceChargeDaysOverdue:
					param.Value = myDHO.FinanceChargeDaysOverdue;
					param.DbType = DbType.UInt16;
					break;
				case ARDefaultsProperty.FinanceChargeRate1:
					param.Value = myDHO.FinanceChargeRate1;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.FinanceChargeRate2:
					param.Value = myDHO.FinanceChargeRate2;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.FinanceChargeRevenueAcntNumber:
					param.Value = myDHO.FinanceChargeRevenueAcntNumber;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.FinanceChargesOnFinanceCharges:
					param.Value = myDHO.FinanceChargesOnFinanceCharges;
					param.DbType = DbType.Byte;
					break;
				// Both finance-charge message properties use size 79, since they share one column.
				case ARDefaultsProperty.FinanceChargeWarningMessage:
					param.Value = myDHO.FinanceChargeWarningMessage;
					param.DbType = DbType.String;
					param.Size = 79;
					break;
				case ARDefaultsProperty.FinChargeMessage:
					param.Value = myDHO.FinChargeMessage;
					param.DbType = DbType.String;
					param.Size = 79;
					break;
				case ARDefaultsProperty.FinChrgShowAs:
					param.Value = myDHO.FinChrgShowAs;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				// The Guid is sent as its 16-byte array in .NET's ToByteArray layout, which stores
				// the first three fields little-endian, and not as a string.
				case ARDefaultsProperty.Guid:
					param.Value = myDHO.Guid.ToByteArray();
					param.DbType = DbType.Binary;
					param.Size = 16;
					break;
				case ARDefaultsProperty.LastAccountUsed:
					param.Value = myDHO.LastAccountUsed;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.MinimumFinanceCharge:
					param.Value = myDHO.MinimumFinanceCharge;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.NextInvoice:
					param.Value = myDHO.NextInvoice;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.PrintFinanceChargeWarningMessage:
					param.Value = myDHO.PrintFinanceChargeWarningMessage;
					param.DbType = DbType.Byte;
					break;
				// A single char held in the DHO is sent as a String of length 1; StmntMinus below
				// is handled the same way.
				case ARDefaultsProperty.PrintStmntZero:
					param.Value = myDHO.PrintStmntZero;
					param.DbType = DbType.String;
					param.Size = 1;
					break;
				case ARDefaultsProperty.PrtCompName:
					param.Value = myDHO.PrtCompName;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.RecentMethod:
					param.Value = myDHO.RecentMethod;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.Revision:
					param.Value = myDHO.Revision;
					param.DbType = DbType.UInt32;
					break;
				case ARDefaultsProperty.StmntAge:
					param.Value = myDHO.StmntAge;
					param.DbType = DbType.UInt16;
					break;
				case ARDefaultsProperty.StmntForAnyAct:
					param.Value = myDHO.StmntForAnyAct;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.StmntMin:
					param.Value = myDHO.StmntMin;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.StmntMinus:
					param.Value = myDHO.StmntMinus;
					param.DbType = DbType.String;
					param.Size = 1;
					break;
				case ARDefaultsProperty.StmntOld:
					param.Value = myDHO.StmntOld;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.StmntPlus:
					param.Value = myDHO.StmntPlus;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.TaxAcntRecNum:
					param.Value = myDHO.TaxAcntRecNum;
					param.DbType = DbType.UInt32;
					break;
				// From here on, the Terms_ cases read the nested Terms object rather than
				// top-level properties.
				case ARDefaultsProperty.Terms_DueDays:
					param.Value = myDHO.Terms.DueDays;
					param.DbType = DbType.UInt16;
					break;
				case ARDefaultsProperty.Terms_DiscountDays:
					param.Value = myDHO.Terms.DiscountDays;
					param.DbType = DbType.UInt16;
					break;
				case ARDefaultsProperty.Terms_DiscountPercent:
					param.Value = myDHO.Terms.DiscountPercent;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.Terms_CreditLimit:
					param.Value = myDHO.Terms.CreditLimit;
					param.DbType = DbType.Decimal;
					param.Precision = 39;
					param.Scale = 19;
					break;
				case ARDefaultsProperty.Terms_ChargeInterest:
					param.Value = myDHO.Terms.ChargeInterest;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.Terms_IsCOD:
					param.Value = myDHO.Terms.IsCOD;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.Terms_IsPrepay:
					param.Value = myDHO.Terms.IsPrepay;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.Terms_DayIsActual:
					param.Value = myDHO.Terms.DayIsActual;
					param.DbType = DbType.Byte;
					break;
				case ARDefaultsProperty.Terms_IsDueMonthEnd:
					param.Value = myDHO.Terms.IsDueMonthEnd;
					param.DbType = DbType.Byte;
					break;
				// The merchant key identifier is signed Int32. Most other numeric columns here are
				// unsigned.
				case ARDefaultsProperty.MerchantInfo_KmsKeyId:
					param.Value = myDHO.MerchantInfo.KmsKeyId;
					param.DbType = DbType.Int32;
					break;
				// The merchant id and key cases set a Size of 32 and pass the values exactly as
				// MerchantInfo holds them.
				case ARDefaultsProperty.MerchantInfo_Id:
					param.Value = myDHO.MerchantInfo.Id;
					param.DbType = DbType.Byte;
					param.Size = 32;
					break;
				case ARDefaultsProperty.MerchantInfo_Key:
					param.Value = myDHO.MerchantInfo.Key;
					param.DbType = DbType.Byte;
					param.Size = 32;
					break;
				// The credit-status message gets the largest string size in this switch, 250.
				case ARDefaultsProperty.CreditStatusMsg:
					param.Value = myDHO.CreditStatusMsg;
					param.DbType = DbType.String;
					param.Size = 250;
					break;
				// The next-number fields for documents such as credit memos, quotes, proposals and
				// sales orders are all strings of size 20, like NextInvoice.
				case ARDefaultsProperty.NextCCM:
					param.Value = myDHO.NextCCM;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.NextQuote:
					param.Value = myDHO.NextQuote;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.NextProposal:
					param.Value = myDHO.NextProposal;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.NextSO:
					param.Value = myDHO.NextSO;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.NextEmailCCM:
					param.Value = myDHO.NextEmailCCM;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.NextEmailInvoice:
					param.Value = myDHO.NextEmailInvoice;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				case ARDefaultsProperty.NextEmailQuote:
					param.Value = myDHO.NextEmailQuote;
					param.DbType = DbType.String;
					param.Size = 20;
					break;
				// The default tax code is limited to 8 characters.
				case ARDefaultsProperty.DefTaxCode:
					param.Value = myDHO.DefTaxCode;
					param.DbType = DbType.String;
					param.Size = 8;
					break;
				case ARDefaultsProperty.DefPrtStatementType:
					param.Value = myDHO.DefPrtStatementType;
					param.DbType = DbType.UInt32;
					break;
				// Reached for ARDefaultsProperty values with no case, including values outside the
				// enum.
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			// The name is set after the switch, so every successful case gets the caller's name.
			// The parameter is then added and returned so the caller can place it in its SQL.
			param.ParameterName = parameterName;
			command.Parameters.Add(param);

			return param;
		}

		/// <summary>
		/// Always throws: the AR defaults row cannot be removed through this mapper, whatever keys
		/// are given.
		/// </summary>
		public override void DeleteKeys(ICollection keyCollection, DbOperationContext dbOperation)
		{
			throw new InvalidOperationException("You cannot delete a ARDefaults!");
		}

		// Load All DHO objects associated with the keys given
		protected override List<EntityDHO> LoadRangeInternal(ICollection keys, DbOperationContext dbOperation, EntitySortOrder order)
		{
			// Accepts zero or one key. With two or more it throws before any SQL is built, because
			// every key would select the same module-1 row.
			if (1 < keys.Count)
			{
				throw new InvalidOperationException("ARDefaults cannot be used in a collection");
			}
			// For a single key the base load runs unchanged, with the WHERE clause supplied by the
			// overrides below.
			return base.LoadRangeInternal(keys, dbOperation, order);
		}


		/// <summary>
		/// Ignores keyInfo and starts the clause from WhereFilter, so the text is " WHERE
		/// AcctgModule = 1" whatever key was passed.
		/// </summary>
		protected override void AppendStartOfWhereClause(StringBuilder sqlCmd, KeyInfoBase keyInfo)
		{
			sqlCmd.AppendFormat(" WHERE {0}", WhereFilter);
		}

		/// <summary>
		/// Appends no SQL and binds no parameter for the key. It only clears isFirstKey, so the
		/// caller's loop sees the first key as handled and the single filter row stays the whole
		/// condition.
		/// </summary>
		protected override void AppendKeyToWhereClause(StringBuilder sqlCmd, bool isReusingCmd, KeyInfoBase keyInfo, IDbCommand command, ref bool isFirstKey)
		{
			isFirstKey = false;
		}

		/// <summary>
		/// Nothing to close, because AppendStartOfWhereClause opened no bracket and
		/// AppendKeyToWhereClause appended nothing.
		/// </summary>
		protected override void AppendEndOfWhereClause(StringBuilder sqlCmd, KeyInfoBase key)
		{

		}

		/// <summary>
		/// Chooses key columns from the key's generic type. A Guid key maps to GUID, a ushort key
		/// maps to AcctgModule, and any other key type is logged and rejected.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] keyColumnNames = null;
			if (key is KeyInfo<Guid>)
			{
				// Guid keys match the GUID column, which is read at position 44 of this mapper's
				// group-0 columns.
				keyColumnNames = new[] { "GUID" };
			}
			else if (key is KeyInfo<ushort>)
			{
				// A ushort key is taken as a module number, the same unsigned 16-bit type used for
				// AcctgModule everywhere else in this mapper.
				keyColumnNames = new[] { "AcctgModule" };
			}
			else
			{
				// The error is logged before the throw so the bad key type is recorded even if a
				// caller catches the exception.
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for ARDefaults");
				// This will throw an exception
				throw new ArgumentException("Unknown key type", "key");
			}
			return keyColumnNames;
		}

		/// <summary>
		/// Fills the DHO from one result row. The base reads its own columns first and moves
		/// currentColumn past them. This method then reads 174 more columns, strictly in the order
		/// SelectFieldsForGroup lists them, adding one to currentColumn after each read.
		/// Reordering, adding or removing a read without the same change to the select list shifts
		/// every later value into the wrong property.
		/// </summary>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			ARDefaultsDHO myDHO = (ARDefaultsDHO) baseDHO;

			// Only group 0 is defined, matching SelectFieldsForGroup,
			// AddUpdateCommandParametersForDHO and GetUpdateColumnsForGroup.
			if (groupNumber == 0)
			{
				// AcctgModule is the first column after the base's, so it sits at the base's final
				// column index.
				myDHO.AccountingModule = EntityDLO.GetUInt16(record, currentColumn++);
				myDHO.AgeByDueDate = EntityDLO.GetBooleanByte(record, currentColumn++);
				// Four age brackets, each a day count then a label, take 8 columns:
				// NumDaysInBracket0, LabelForBracket0, up to LabelForBracket3.
				for (int i = 0; i < 4; ++i)
				{
					myDHO.AgeDefinitions[i].NumberOfDays = EntityDLO.GetUInt16(record, currentColumn++);
					myDHO.AgeDefinitions[i].Label = EntityDLO.GetString(record, currentColumn++);
				}
				// Unsigned values are cast to int in an unchecked context, so a stored 4294967295
				// becomes -1. The (uint) casts on save turn it back into the same bits.
				myDHO.ARAcctRecNum = (int)EntityDLO.GetUInt32(record, currentColumn++);
				myDHO.CashAcntRecNum = (int)EntityDLO.GetUInt32(record, currentColumn++);
				// The number is cast straight to CustomerCreditStatus; an enum cast accepts any
				// value, so an undefined number is kept rather than rejected.
				myDHO.CreditStatus = (CustomerCreditStatus)EntityDLO.GetUInt32(record, currentColumn++);
				// Five custom fields, read label first and then enabled flag, take 10 columns.
				// Array index i comes from columns CustomField_Label(i+1) and
				// CustomField_Enabled(i+1).
				for (int i = 0; i < 5; ++i)
				{
					myDHO.CustomFields[i].Label = EntityDLO.GetString(record, currentColumn++);
					myDHO.CustomFields[i].Enabled = EntityDLO.GetBooleanByte(record, currentColumn++);
				}
				myDHO.DefaultSalesAccount = (int)EntityDLO.GetUInt32(record, currentColumn++);
				myDHO.DepositDateOptions = (int)EntityDLO.GetUInt32(record, currentColumn++);
				myDHO.DiscAcntRecNum = (int)EntityDLO.GetUInt32(record, currentColumn++);
				// Four dunning age values come first, then the four dunning texts in the next
				// loop, matching DunnAgeBracket0-3 and then DunnForBracket0-3 in the select list.
				for (int i = 0; i < 4; ++i)
				{
					myDHO.DunnAgeBracket[i] = EntityDLO.GetUInt16(record, currentColumn++);
				}
				for (int i = 0; i < 4; ++i)
				{
					myDHO.DunnForBracket[i] = EntityDLO.GetString(record, currentColumn++);
				}
				// Column order differs from the property names: BalanceInterestRate1 feeds
				// FinanceChargeBalance1, BracketInterestRate1 feeds FinanceChargeRate1 and
				// BalanceInterestRate2 feeds FinanceChargeRate2.
				myDHO.FinanceChargeBalance1 = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.FinanceChargeDaysOverdue = EntityDLO.GetUInt16(record, currentColumn++);
				myDHO.FinanceChargeRate1 = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.FinanceChargeRate2 = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.FinanceChargeRevenueAcntNumber = (int)EntityDLO.GetUInt32(record, currentColumn++);
				myDHO.FinanceChargesOnFinanceCharges = EntityDLO.GetBooleanByte(record, currentColumn++);
				// The select list names FinChargeMessage twice, once for this read and once for
				// the next, so both properties receive the same stored text.
				myDHO.FinanceChargeWarningMessage = EntityDLO.GetString(record, currentColumn++);
				myDHO.FinChargeMessage = EntityDLO.GetString(record, currentColumn++);
				myDHO.FinChrgShowAs = EntityDLO.GetString(record, currentColumn++);
				// Column 44 of this mapper's block; it is the column a Guid key matches.
				myDHO.Guid = EntityDLO.GetGuid(record, currentColumn++);
				myDHO.LastAccountUsed = (int)EntityDLO.GetUInt32(record, currentColumn++);
				myDHO.MinimumFinanceCharge = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.NextInvoice = EntityDLO.GetString(record, currentColumn++);
				// Ten payment method descriptions: PayMethodDesc1 to PayMethodDesc10 fill indices
				// 0 to 9.
				for (int i = 0; i < 10; ++i)
				{
					myDHO.PaymentMethods[i] = EntityDLO.GetString(record, currentColumn++);
				}
				myDHO.PrintFinanceChargeWarningMessage = EntityDLO.GetBooleanByte(record, currentColumn++);
				// Read as a single char and written back as a one-character String.
				myDHO.PrintStmntZero = EntityDLO.GetChar(record, currentColumn++);
				myDHO.PrtCompName = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.RecentMethod = EntityDLO.GetString(record, currentColumn++);
				// The counter is stored on MyRevision. Insert writes this value plus one, and
				// update binds it to the "?+1" placeholder, so a row loaded at 7 is saved as 8
				// either way.
				myDHO.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
				// Twenty-seven sales types, each a name and two flags, take 81 columns. Index i
				// comes from SalesTypeName(i+1), Taxable(i+1) and TaxableIn(i+1).
				for (int i = 0; i < 27; ++i)
				{
					myDHO.SalesType[i].SalesTypeName = EntityDLO.GetString(record, currentColumn++);
					myDHO.SalesType[i].Taxable = EntityDLO.GetBooleanByte(record, currentColumn++);
					myDHO.SalesType[i].TaxableIn = EntityDLO.GetBooleanByte(record, currentColumn++);
				}
				myDHO.StmntAge = EntityDLO.GetUInt16(record, currentColumn++);
				myDHO.StmntForAnyAct = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.StmntMin = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.StmntMinus = EntityDLO.GetChar(record, currentColumn++);
				myDHO.StmntOld = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.StmntPlus = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.TaxAcntRecNum = (int)EntityDLO.GetUInt32(record, currentColumn++);
				// The nine Terms_ columns, from Terms_DueDays through TermsDueAtMonthEnd, fill the
				// nested Terms object in select-list order.
				myDHO.Terms.DueDays = EntityDLO.GetUInt16(record, currentColumn++);
				myDHO.Terms.DiscountDays = EntityDLO.GetUInt16(record, currentColumn++);
				myDHO.Terms.DiscountPercent = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.Terms.CreditLimit = EntityDLO.GetDecimal(record, currentColumn++);
				myDHO.Terms.ChargeInterest = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.Terms.IsCOD = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.Terms.IsPrepay = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.Terms.DayIsActual = EntityDLO.GetBooleanByte(record, currentColumn++);
				myDHO.Terms.IsDueMonthEnd = EntityDLO.GetBooleanByte(record, currentColumn++);
				// Each merchant length byte is read just before its binary value, matching the
				// select order MerchantIdLength, MerchantId, MerchantKeyLength, MerchantKey.
				myDHO.MerchantInfo.KmsKeyId = EntityDLO.GetInt32(record, currentColumn++);
				myDHO.MerchantInfo.IdLength = EntityDLO.GetByte(record, currentColumn++);
				myDHO.MerchantInfo.Id = EntityDLO.GetBinaryData(record, currentColumn++);
				myDHO.MerchantInfo.KeyLength = EntityDLO.GetByte(record, currentColumn++);
				myDHO.MerchantInfo.Key = EntityDLO.GetBinaryData(record, currentColumn++);
				myDHO.CreditStatusMsg = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextCCM = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextQuote = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextProposal = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextSO = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextEmailCCM = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextEmailInvoice = EntityDLO.GetString(record, currentColumn++);
				myDHO.NextEmailQuote = EntityDLO.GetString(record, currentColumn++);
				myDHO.DefTaxCode = EntityDLO.GetString(record, currentColumn++);
				myDHO.DefPrtStatementType = (int)EntityDLO.GetUInt32(record, currentColumn++);
				// Set last, after every property assignment, so the DHO finishes the load marked
				// unchanged whatever the setters above did.
				myDHO.IsUnchanged = true;
			}
			else
			{
				// Any group other than 0 throws after the base has already read its columns.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Builds the SELECT column list: the base's columns, then this mapper's 174 group-0
		/// columns. The ", " separator is added only when the base returned text, so an empty or
		/// null base list makes the result start directly with "AcctgModule".
		/// </summary>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string selectColumns = base.SelectFieldsForGroup(groupNumber);
			if (null != selectColumns && 0 != selectColumns.Length)
			{
				selectColumns += ", ";
			}

			// ***NOTE: This is coupled with the code for FillFromReader*** 
			if (groupNumber == 0) // Main group
			{
				// Identifiers are double-quoted, so they must match the stored column names
				// exactly. The order here is the order FillDHOFromReader reads, and
				// FinChargeMessage is listed twice to feed its two reads.
				selectColumns += "\"AcctgModule\", \"AgeByDueDate\", \"NumDaysInBracket0\", \"LabelForBracket0\", \"NumDaysInBracket1\", \"LabelForBracket1\", \"NumDaysInBracket2\", \"LabelForBracket2\", \"NumDaysInBracket3\", \"LabelForBracket3\", \"ARAcctRecordNumber\", \"CashAcntRecordNumber\", \"CreditStatus\", \"CustomField_Label1\", \"CustomField_Enabled1\", \"CustomField_Label2\", \"CustomField_Enabled2\", \"CustomField_Label3\", \"CustomField_Enabled3\", \"CustomField_Label4\", \"CustomField_Enabled4\", \"CustomField_Label5\", \"CustomField_Enabled5\", \"DefSalesAcctRecNum\", \"DepositDateOptions\", \"DiscAcntRecordNumber\", \"DunnAgeBracket0\", \"DunnAgeBracket1\", \"DunnAgeBracket2\", \"DunnAgeBracket3\", \"DunnForBracket0\", \"DunnForBracket1\", \"DunnForBracket2\", \"DunnForBracket3\", \"BalanceInterestRate1\", \"IntOverdueDays\", \"BracketInterestRate1\", \"BalanceInterestRate2\", \"IntRevenuePostAcnt\", \"IntOnInt\", \"FinChargeMessage\", \"FinChargeMessage\", \"szFinChrgShowAs\", \"GUID\", \"LastAccountUsed\", \"IntMinimumCharge\", \"NextInvoice\", \"PayMethodDesc1\", \"PayMethodDesc2\", \"PayMethodDesc3\", \"PayMethodDesc4\", \"PayMethodDesc5\", \"PayMethodDesc6\", \"PayMethodDesc7\", \"PayMethodDesc8\", \"PayMethodDesc9\", \"PayMethodDesc10\", \"PrtIntWarn\", \"PrintStmntZero\", \"PrtCompName\", \"RecentMethodDesc\", \"LastUpdateCounter\", \"SalesTypeName1\", \"Taxable1\", \"TaxableIn1\", \"SalesTypeName2\", \"Taxable2\", \"TaxableIn2\", \"SalesTypeName3\", \"Taxable3\", \"TaxableIn3\", \"SalesTypeName4\", \"Taxable4\", \"TaxableIn4\", \"SalesTypeName5\", \"Taxable5\", \"TaxableIn5\", \"SalesTypeName6\", \"Taxable6\", \"TaxableIn6\", \"SalesTypeName7\", \"Taxable7\", \"TaxableIn7\", \"SalesTypeName8\", \"Taxable8\", \"TaxableIn8\", \"SalesTypeName9\", \"Taxable9\", \"TaxableIn9\", \"SalesTypeName10\", \"Taxable10\", \"TaxableIn10\", \"SalesTypeName11\", \"Taxable11\", \"TaxableIn11\", \"SalesTypeName12\", \"Taxable12\", \"TaxableIn12\", \"SalesTypeName13\", \"Taxable13\", \"TaxableIn13\", \"SalesTypeName14\", \"Taxable14\", \"TaxableIn14\", \"SalesTypeName15\", \"Taxable15\", \"TaxableIn15\", \"SalesTypeName16\", \"Taxable16\", \"TaxableIn16\", \"SalesTypeName17\", \"Taxable17\", \"TaxableIn17\", \"SalesTypeName18\", \"Taxable18\", \"TaxableIn18\", \"SalesTypeName19\", \"Taxable19\", \"TaxableIn19\", \"SalesTypeName20\", \"Taxable20\", \"TaxableIn20\", \"SalesTypeName21\", \"Taxable21\", \"TaxableIn21\", \"SalesTypeName22\", \"Taxable22\", \"TaxableIn22\", \"SalesTypeName23\", \"Taxable23\", \"TaxableIn23\", \"SalesTypeName24\", \"Taxable24\", \"TaxableIn24\", \"SalesTypeName25\", \"Taxable25\", \"TaxableIn25\", \"SalesTypeName26\", \"Taxable26\", \"TaxableIn26\", \"SalesTypeName27\", \"Taxable27\", \"TaxableIn27\", \"StmntAge\", \"StmntForAnyAct\", \"StmntMin\", \"StmntMinus\", \"StmntOld\", \"StmntPlus\", \"TaxAcntRecordNumber\", \"Terms_DueDays\", \"Terms_DiscDays\", \"Terms_DiscountPcnt\", \"Terms_CreditLimit\", \"Terms_ChgInterest\", \"Terms_COD\", \"Terms_Prepay\", \"TermsDaysAreActual\", \"TermsDueAtMonthEnd\", \"MerchantKmsKeyId\", \"MerchantIdLength\", \"MerchantId\", \"MerchantKeyLength\", \"MerchantKey\", \"CreditStatusMsg\", \"NextCCM\", \"NextQuote\", \"NextProposal\", \"NextSO\", \"NextEmailCCM\", \"NextEmailInvoice\", \"NextEmailQuote\", \"DefTaxCode\", \"DefPrtStatementType\"";
			}
			else
			{
				// Other groups are rejected here as they are in the fill, update-parameter and
				// update-column methods.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return selectColumns;
		}

		/// <summary>
		/// Binds every column value for an INSERT after the base's parameters, using ":"-prefixed
		/// names and the same types, sizes and scales as the update path. The order follows the
		/// update column list, not the select list. A DHO that is not an ARDefaultsDHO fails at the
		/// cast.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			ARDefaultsDHO myDHO = (ARDefaultsDHO)baseDHO;
			IDbDataParameter param;

			// ***NOTE: This is coupled with the code for FillDHO*** 
			// ***NOTE: There MUST be a corresponding SelectAllFieldsForGroup-method entry***
			param = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, myDHO.AccountingModule);
			// The Guid goes through AddGuidParameter rather than AddParameter.
			param = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
			// A new row starts one above the DHO's revision: a DHO at revision 0 is inserted with
			// LastUpdateCounter 1. This matches the "?+1" that update applies.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber + 1);
			// The int record numbers are cast back to uint, the reverse of the load cast, so -1 is
			// sent as 4294967295.
			param = AddParameter(command, isReusingCmd, ":ARAcctRecordNumber", DbType.UInt32, (uint)myDHO.ARAcctRecNum);
			param = AddParameter(command, isReusingCmd, ":CashAcntRecordNumber", DbType.UInt32, (uint)myDHO.CashAcntRecNum);
			param = AddParameter(command, isReusingCmd, ":DiscAcntRecordNumber", DbType.UInt32, (uint)myDHO.DiscAcntRecNum);
			param = AddParameter(command, isReusingCmd, ":TaxAcntRecordNumber", DbType.UInt32, (uint)myDHO.TaxAcntRecNum);
			// Bracket parameter names are zero-based (NumDaysInBracket0 to NumDaysInBracket3),
			// unlike the one-based sales type, custom field and payment method names further down.
			for (int i = 0; i <= 3; ++i)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":NumDaysInBracket{0}", i), DbType.UInt16, myDHO.AgeDefinitions[i].NumberOfDays);
				param = AddParameter(command, isReusingCmd, string.Format(":LabelForBracket{0}", i), DbType.String, myDHO.AgeDefinitions[i].Label);
			}
			param = AddParameter(command, isReusingCmd, ":AgeByDueDate", DbType.Byte, myDHO.AgeByDueDate);
			param = AddParameter(command, isReusingCmd, ":NextInvoice", DbType.String, myDHO.NextInvoice);
			// Dunning texts are bound before dunning ages here, the reverse of the select order.
			// Parameters are matched by name, and this order matches GetUpdateColumnsForGroup.
			for (int i = 0; i <= 3; ++i)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":DunnForBracket{0}", i), DbType.String, myDHO.DunnForBracket[i]);
			}
			for (int i = 0; i <= 3; ++i)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":DunnAgeBracket{0}", i), DbType.UInt16, myDHO.DunnAgeBracket[i]);
			}
			// The char values PrintStmntZero and StmntMinus are bound as String.
			param = AddParameter(command, isReusingCmd, ":PrintStmntZero", DbType.String, myDHO.PrintStmntZero);
			param = AddParameter(command, isReusingCmd, ":StmntMinus", DbType.String, myDHO.StmntMinus);
			param = AddParameter(command, isReusingCmd, ":StmntPlus", DbType.Byte, myDHO.StmntPlus);
			param = AddParameter(command, isReusingCmd, ":StmntOld", DbType.Byte, myDHO.StmntOld);
			// AddParameter returns the new parameter, so precision and scale are set on it
			// straight after; the same pattern follows each Decimal below.
			param = AddParameter(command, isReusingCmd, ":StmntMin", DbType.Decimal, myDHO.StmntMin);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":StmntAge", DbType.UInt16, myDHO.StmntAge);
			param = AddParameter(command, isReusingCmd, ":StmntForAnyAct", DbType.Byte, myDHO.StmntForAnyAct);
			param = AddParameter(command, isReusingCmd, ":PrtCompName", DbType.Byte, myDHO.PrtCompName);
			param = AddParameter(command, isReusingCmd, ":Terms_DueDays", DbType.UInt16, myDHO.Terms.DueDays);
			param = AddParameter(command, isReusingCmd, ":Terms_DiscDays", DbType.UInt16, myDHO.Terms.DiscountDays);
			param = AddParameter(command, isReusingCmd, ":Terms_DiscountPcnt", DbType.Decimal, myDHO.Terms.DiscountPercent);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":Terms_CreditLimit", DbType.Decimal, myDHO.Terms.CreditLimit);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":Terms_ChgInterest", DbType.Byte, myDHO.Terms.ChargeInterest);
			param = AddParameter(command, isReusingCmd, ":Terms_COD", DbType.Byte, myDHO.Terms.IsCOD);
			param = AddParameter(command, isReusingCmd, ":Terms_Prepay", DbType.Byte, myDHO.Terms.IsPrepay);
			param = AddParameter(command, isReusingCmd, ":TermsDaysAreActual", DbType.Byte, myDHO.Terms.DayIsActual);
			param = AddParameter(command, isReusingCmd, ":TermsDueAtMonthEnd", DbType.Byte, myDHO.Terms.IsDueMonthEnd);
			param = AddParameter(command, isReusingCmd, ":IntRevenuePostAcnt", DbType.UInt32, (uint)myDHO.FinanceChargeRevenueAcntNumber);
			param = AddParameter(command, isReusingCmd, ":IntOverdueDays", DbType.UInt16, myDHO.FinanceChargeDaysOverdue);
			param = AddParameter(command, isReusingCmd, ":IntOnInt", DbType.Byte, myDHO.FinanceChargesOnFinanceCharges);
			param = AddParameter(command, isReusingCmd, ":BracketInterestRate1", DbType.Decimal, myDHO.FinanceChargeRate1);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":BalanceInterestRate1", DbType.Decimal, myDHO.FinanceChargeBalance1);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":BalanceInterestRate2", DbType.Decimal, myDHO.FinanceChargeRate2);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":IntMinimumCharge", DbType.Decimal, myDHO.MinimumFinanceCharge);
			param.Precision = 39;
			param.Scale = 19;
			param = AddParameter(command, isReusingCmd, ":PrtIntWarn", DbType.Byte, myDHO.PrintFinanceChargeWarningMessage);
			// The shared FinChargeMessage column is written from FinanceChargeWarningMessage; the
			// FinChargeMessage property is not bound.
			param = AddParameter(command, isReusingCmd, ":FinChargeMessage", DbType.String, myDHO.FinanceChargeWarningMessage);
			param = AddParameter(command, isReusingCmd, ":DefTaxCode", DbType.String, myDHO.DefTaxCode);
			// The loop counter is one-based to build SalesTypeName1 to SalesTypeName27, and i-1
			// indexes the zero-based array.
			for (int i = 1; i <= 27; ++i)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":SalesTypeName{0}", i), DbType.String, myDHO.SalesType[i-1].SalesTypeName);
				param = AddParameter(command, isReusingCmd, string.Format(":Taxable{0}", i), DbType.Byte, myDHO.SalesType[i-1].Taxable);
				param = AddParameter(command, isReusingCmd, string.Format(":TaxableIn{0}", i), DbType.Byte, myDHO.SalesType[i-1].TaxableIn);
			}
			// Custom fields 1 to 5 come from array entries 0 to 4.
			for (int i = 1; i <= 5; ++i)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Label{0}", i), DbType.String, myDHO.CustomFields[i-1].Label);
				param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Enabled{0}", i), DbType.Byte, myDHO.CustomFields[i-1].Enabled);
			}
			param = AddParameter(command, isReusingCmd, ":NextQuote", DbType.String, myDHO.NextQuote);
			param = AddParameter(command, isReusingCmd, ":DefSalesAcctRecNum", DbType.UInt32, (uint)myDHO.DefaultSalesAccount);
			// PayMethodDesc1 to PayMethodDesc10 come from PaymentMethods[0] to PaymentMethods[9].
			for (int i = 1; i <= 10; ++i)
			{
				param = AddParameter(command, isReusingCmd, string.Format(":PayMethodDesc{0}", i), DbType.String, myDHO.PaymentMethods[i-1]);
			}
			param = AddParameter(command, isReusingCmd, ":RecentMethodDesc", DbType.String, myDHO.RecentMethod);
			param = AddParameter(command, isReusingCmd, ":NextSO", DbType.String, myDHO.NextSO);
			param = AddParameter(command, isReusingCmd, ":szFinChrgShowAs", DbType.String, myDHO.FinChrgShowAs);
			// Merchant values: the key identifier as Int32, then each length byte before its
			// binary value, which is passed through AddBinaryParameter.
			param = AddParameter(command, isReusingCmd, ":MerchantKmsKeyId", DbType.Int32, myDHO.MerchantInfo.KmsKeyId);
			param = AddParameter(command, isReusingCmd, ":MerchantIdLength", DbType.Byte, myDHO.MerchantInfo.IdLength);
			param = AddBinaryParameter(command, isReusingCmd, ":MerchantId", myDHO.MerchantInfo.Id);
			param = AddParameter(command, isReusingCmd, ":MerchantKeyLength", DbType.Byte, myDHO.MerchantInfo.KeyLength);
			param = AddBinaryParameter(command, isReusingCmd, ":MerchantKey", myDHO.MerchantInfo.Key);
			param = AddParameter(command, isReusingCmd, ":DepositDateOptions", DbType.UInt32, (uint)myDHO.DepositDateOptions);
			param = AddParameter(command, isReusingCmd, ":LastAccountUsed", DbType.UInt32, (uint)myDHO.LastAccountUsed);
			param = AddParameter(command, isReusingCmd, ":NextCCM", DbType.String, myDHO.NextCCM);
			param = AddParameter(command, isReusingCmd, ":NextEmailInvoice", DbType.String, myDHO.NextEmailInvoice);
			param = AddParameter(command, isReusingCmd, ":NextEmailCCM", DbType.String, myDHO.NextEmailCCM);
			param = AddParameter(command, isReusingCmd, ":NextEmailQuote", DbType.String, myDHO.NextEmailQuote);
			// The enum is cast to uint, the reverse of the cast made when loading.
			param = AddParameter(command, isReusingCmd, ":CreditStatus", DbType.UInt32, (uint)myDHO.CreditStatus);
			param = AddParameter(command, isReusingCmd, ":DefPrtStatementType", DbType.UInt32, (uint)myDHO.DefPrtStatementType);
			param = AddParameter(command, isReusingCmd, ":NextProposal", DbType.String, myDHO.NextProposal);
			param = AddParameter(command, isReusingCmd, ":CreditStatusMsg", DbType.String, myDHO.CreditStatusMsg);
		}

		/// <summary>
		/// Binds the UPDATE values for group 0 after the base's parameters: 173 parameters in the
		/// exact order of the "?" placeholders from GetUpdateColumnsForGroup. Adding or moving a
		/// column means changing both methods together. Other groups throw.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			ARDefaultsDHO myDHO = (ARDefaultsDHO)baseDHO;

			// ***NOTE: This is coupled with the code for FillDHO*** 
			// ***NOTE: There MUST be a corresponding SelectAllFieldsForGroup-method entry***
			if (groupNumber == 0)
			{
				IDbDataParameter param;

				// The module number and GUID are written back as part of the SET list.
				param = AddParameter(command, isReusingCmd, ":AcctgModule", DbType.UInt16, myDHO.AccountingModule);
				param = AddGuidParameter(command, isReusingCmd, ":GUID", myDHO.Guid);
				// The current revision is bound unchanged, because the SQL text "?+1" adds one: a
				// DHO loaded at 7 leaves the column at 8.
				param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, myDHO.MyRevision.RevisionNumber);
				param = AddParameter(command, isReusingCmd, ":ARAcctRecordNumber", DbType.UInt32, (uint)myDHO.ARAcctRecNum);
				param = AddParameter(command, isReusingCmd, ":CashAcntRecordNumber", DbType.UInt32, (uint)myDHO.CashAcntRecNum);
				param = AddParameter(command, isReusingCmd, ":DiscAcntRecordNumber", DbType.UInt32, (uint)myDHO.DiscAcntRecNum);
				param = AddParameter(command, isReusingCmd, ":TaxAcntRecordNumber", DbType.UInt32, (uint)myDHO.TaxAcntRecNum);
				// Same zero-based bracket names and the same order as the insert binding, so one
				// placeholder list serves both.
				for (int i = 0; i <= 3; ++i)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":NumDaysInBracket{0}", i), DbType.UInt16, myDHO.AgeDefinitions[i].NumberOfDays);
					param = AddParameter(command, isReusingCmd, string.Format(":LabelForBracket{0}", i), DbType.String, myDHO.AgeDefinitions[i].Label);
				}
				param = AddParameter(command, isReusingCmd, ":AgeByDueDate", DbType.Byte, myDHO.AgeByDueDate);
				param = AddParameter(command, isReusingCmd, ":NextInvoice", DbType.String, myDHO.NextInvoice);
				for (int i = 0; i <= 3; ++i)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":DunnForBracket{0}", i), DbType.String, myDHO.DunnForBracket[i]);
				}
				for (int i = 0; i <= 3; ++i)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":DunnAgeBracket{0}", i), DbType.UInt16, myDHO.DunnAgeBracket[i]);
				}
				param = AddParameter(command, isReusingCmd, ":PrintStmntZero", DbType.String, myDHO.PrintStmntZero);
				param = AddParameter(command, isReusingCmd, ":StmntMinus", DbType.String, myDHO.StmntMinus);
				param = AddParameter(command, isReusingCmd, ":StmntPlus", DbType.Byte, myDHO.StmntPlus);
				param = AddParameter(command, isReusingCmd, ":StmntOld", DbType.Byte, myDHO.StmntOld);
				// Precision 39 and scale 19 match the insert and value-parameter bindings for the
				// same column.
				param = AddParameter(command, isReusingCmd, ":StmntMin", DbType.Decimal, myDHO.StmntMin);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":StmntAge", DbType.UInt16, myDHO.StmntAge);
				param = AddParameter(command, isReusingCmd, ":StmntForAnyAct", DbType.Byte, myDHO.StmntForAnyAct);
				param = AddParameter(command, isReusingCmd, ":PrtCompName", DbType.Byte, myDHO.PrtCompName);
				param = AddParameter(command, isReusingCmd, ":Terms_DueDays", DbType.UInt16, myDHO.Terms.DueDays);
				param = AddParameter(command, isReusingCmd, ":Terms_DiscDays", DbType.UInt16, myDHO.Terms.DiscountDays);
				param = AddParameter(command, isReusingCmd, ":Terms_DiscountPcnt", DbType.Decimal, myDHO.Terms.DiscountPercent);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":Terms_CreditLimit", DbType.Decimal, myDHO.Terms.CreditLimit);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":Terms_ChgInterest", DbType.Byte, myDHO.Terms.ChargeInterest);
				param = AddParameter(command, isReusingCmd, ":Terms_COD", DbType.Byte, myDHO.Terms.IsCOD);
				param = AddParameter(command, isReusingCmd, ":Terms_Prepay", DbType.Byte, myDHO.Terms.IsPrepay);
				param = AddParameter(command, isReusingCmd, ":TermsDaysAreActual", DbType.Byte, myDHO.Terms.DayIsActual);
				param = AddParameter(command, isReusingCmd, ":TermsDueAtMonthEnd", DbType.Byte, myDHO.Terms.IsDueMonthEnd);
				param = AddParameter(command, isReusingCmd, ":IntRevenuePostAcnt", DbType.UInt32, (uint)myDHO.FinanceChargeRevenueAcntNumber);
				param = AddParameter(command, isReusingCmd, ":IntOverdueDays", DbType.UInt16, myDHO.FinanceChargeDaysOverdue);
				param = AddParameter(command, isReusingCmd, ":IntOnInt", DbType.Byte, myDHO.FinanceChargesOnFinanceCharges);
				param = AddParameter(command, isReusingCmd, ":BracketInterestRate1", DbType.Decimal, myDHO.FinanceChargeRate1);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":BalanceInterestRate1", DbType.Decimal, myDHO.FinanceChargeBalance1);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":BalanceInterestRate2", DbType.Decimal, myDHO.FinanceChargeRate2);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":IntMinimumCharge", DbType.Decimal, myDHO.MinimumFinanceCharge);
				param.Precision = 39;
				param.Scale = 19;
				param = AddParameter(command, isReusingCmd, ":PrtIntWarn", DbType.Byte, myDHO.PrintFinanceChargeWarningMessage);
				// As on insert, the one FinChargeMessage placeholder takes
				// FinanceChargeWarningMessage.
				param = AddParameter(command, isReusingCmd, ":FinChargeMessage", DbType.String, myDHO.FinanceChargeWarningMessage);
				param = AddParameter(command, isReusingCmd, ":DefTaxCode", DbType.String, myDHO.DefTaxCode);
				// One-based names with an i-1 index, three parameters per sales type, 81 in all.
				for (int i = 1; i <= 27; ++i)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":SalesTypeName{0}", i), DbType.String, myDHO.SalesType[i-1].SalesTypeName);
					param = AddParameter(command, isReusingCmd, string.Format(":Taxable{0}", i), DbType.Byte, myDHO.SalesType[i-1].Taxable);
					param = AddParameter(command, isReusingCmd, string.Format(":TaxableIn{0}", i), DbType.Byte, myDHO.SalesType[i-1].TaxableIn);
				}
				for (int i = 1; i <= 5; ++i)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Label{0}", i), DbType.String, myDHO.CustomFields[i-1].Label);
					param = AddParameter(command, isReusingCmd, string.Format(":CustomField_Enabled{0}", i), DbType.Byte, myDHO.CustomFields[i-1].Enabled);
				}
				param = AddParameter(command, isReusingCmd, ":NextQuote", DbType.String, myDHO.NextQuote);
				param = AddParameter(command, isReusingCmd, ":DefSalesAcctRecNum", DbType.UInt32, (uint)myDHO.DefaultSalesAccount);
				for (int i = 1; i <= 10; ++i)
				{
					param = AddParameter(command, isReusingCmd, string.Format(":PayMethodDesc{0}", i), DbType.String, myDHO.PaymentMethods[i-1]);
				}
				param = AddParameter(command, isReusingCmd, ":RecentMethodDesc", DbType.String, myDHO.RecentMethod);
				param = AddParameter(command, isReusingCmd, ":NextSO", DbType.String, myDHO.NextSO);
				param = AddParameter(command, isReusingCmd, ":szFinChrgShowAs", DbType.String, myDHO.FinChrgShowAs);
				// The merchant id and key go through AddBinaryParameter, each after its length
				// byte, in placeholder order.
				param = AddParameter(command, isReusingCmd, ":MerchantKmsKeyId", DbType.Int32, myDHO.MerchantInfo.KmsKeyId);
				param = AddParameter(command, isReusingCmd, ":MerchantIdLength", DbType.Byte, myDHO.MerchantInfo.IdLength);
				param = AddBinaryParameter(command, isReusingCmd, ":MerchantId", myDHO.MerchantInfo.Id);
				param = AddParameter(command, isReusingCmd, ":MerchantKeyLength", DbType.Byte, myDHO.MerchantInfo.KeyLength);
				param = AddBinaryParameter(command, isReusingCmd, ":MerchantKey", myDHO.MerchantInfo.Key);
				param = AddParameter(command, isReusingCmd, ":DepositDateOptions", DbType.UInt32, (uint)myDHO.DepositDateOptions);
				param = AddParameter(command, isReusingCmd, ":LastAccountUsed", DbType.UInt32, (uint)myDHO.LastAccountUsed);
				param = AddParameter(command, isReusingCmd, ":NextCCM", DbType.String, myDHO.NextCCM);
				param = AddParameter(command, isReusingCmd, ":NextEmailInvoice", DbType.String, myDHO.NextEmailInvoice);
				param = AddParameter(command, isReusingCmd, ":NextEmailCCM", DbType.String, myDHO.NextEmailCCM);
				param = AddParameter(command, isReusingCmd, ":NextEmailQuote", DbType.String, myDHO.NextEmailQuote);
				param = AddParameter(command, isReusingCmd, ":CreditStatus", DbType.UInt32, (uint)myDHO.CreditStatus);
				param = AddParameter(command, isReusingCmd, ":DefPrtStatementType", DbType.UInt32, (uint)myDHO.DefPrtStatementType);
				param = AddParameter(command, isReusingCmd, ":NextProposal", DbType.String, myDHO.NextProposal);
				// The last of the 173 parameters; it lines up with the final "CreditStatusMsg = ?"
				// placeholder.
				param = AddParameter(command, isReusingCmd, ":CreditStatusMsg", DbType.String, myDHO.CreditStatusMsg);
			}
			else
			{
				// Rejects any group other than 0 after the base has already added its parameters.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		/// <summary>
		/// Builds the SET-list text for an UPDATE: the base's assignments, a ", " separator only if
		/// the base returned text, then one "column = ?" per group-0 column.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
			if (updateColumns != null && updateColumns.Length != 0)
			{
				updateColumns += ", ";
			}

			// ***NOTE: This is coupled with the code for FillFromReader*** 
			if (groupNumber == 0) // Main group
			{
				// 173 placeholders in the same order as AddUpdateCommandParametersForDHO binds
				// them. FinChargeMessage appears once here although the select list names it
				// twice. LastUpdateCounter is set to the bound value plus one.
				updateColumns += "\"AcctgModule\" = ?, \"GUID\" = ?, \"LastUpdateCounter\" = ?+1, \"ARAcctRecordNumber\" = ?, \"CashAcntRecordNumber\" = ?, \"DiscAcntRecordNumber\" = ?, \"TaxAcntRecordNumber\" = ?, \"NumDaysInBracket0\" = ?, \"LabelForBracket0\" = ?, \"NumDaysInBracket1\" = ?, \"LabelForBracket1\" = ?, \"NumDaysInBracket2\" = ?, \"LabelForBracket2\" = ?, \"NumDaysInBracket3\" = ?, \"LabelForBracket3\" = ?, \"AgeByDueDate\" = ?, \"NextInvoice\" = ?, \"DunnForBracket0\" = ?, \"DunnForBracket1\" = ?, \"DunnForBracket2\" = ?, \"DunnForBracket3\" = ?, \"DunnAgeBracket0\" = ?, \"DunnAgeBracket1\" = ?, \"DunnAgeBracket2\" = ?, \"DunnAgeBracket3\" = ?, \"PrintStmntZero\" = ?, \"StmntMinus\" = ?, \"StmntPlus\" = ?, \"StmntOld\" = ?, \"StmntMin\" = ?, \"StmntAge\" = ?, \"StmntForAnyAct\" = ?, \"PrtCompName\" = ?, \"Terms_DueDays\" = ?, \"Terms_DiscDays\" = ?, \"Terms_DiscountPcnt\" = ?, \"Terms_CreditLimit\" = ?, \"Terms_ChgInterest\" = ?, \"Terms_COD\" = ?, \"Terms_Prepay\" = ?, \"TermsDaysAreActual\" = ?, \"TermsDueAtMonthEnd\" = ?, \"IntRevenuePostAcnt\" = ?, \"IntOverdueDays\" = ?, \"IntOnInt\" = ?, \"BracketInterestRate1\" = ?, \"BalanceInterestRate1\" = ?, \"BalanceInterestRate2\" = ?, \"IntMinimumCharge\" = ?, \"PrtIntWarn\" = ?, \"FinChargeMessage\" = ?, \"DefTaxCode\" = ?, \"SalesTypeName1\" = ?, \"Taxable1\" = ?, \"TaxableIn1\" = ?, \"SalesTypeName2\" = ?, \"Taxable2\" = ?, \"TaxableIn2\" = ?, \"SalesTypeName3\" = ?, \"Taxable3\" = ?, \"TaxableIn3\" = ?, \"SalesTypeName4\" = ?, \"Taxable4\" = ?, \"TaxableIn4\" = ?, \"SalesTypeName5\" = ?, \"Taxable5\" = ?, \"TaxableIn5\" = ?, \"SalesTypeName6\" = ?, \"Taxable6\" = ?, \"TaxableIn6\" = ?, \"SalesTypeName7\" = ?, \"Taxable7\" = ?, \"TaxableIn7\" = ?, \"SalesTypeName8\" = ?, \"Taxable8\" = ?, \"TaxableIn8\" = ?, \"SalesTypeName9\" = ?, \"Taxable9\" = ?, \"TaxableIn9\" = ?, \"SalesTypeName10\" = ?, \"Taxable10\" = ?, \"TaxableIn10\" = ?, \"SalesTypeName11\" = ?, \"Taxable11\" = ?, \"TaxableIn11\" = ?, \"SalesTypeName12\" = ?, \"Taxable12\" = ?, \"TaxableIn12\" = ?, \"SalesTypeName13\" = ?, \"Taxable13\" = ?, \"TaxableIn13\" = ?, \"SalesTypeName14\" = ?, \"Taxable14\" = ?, \"TaxableIn14\" = ?, \"SalesTypeName15\" = ?, \"Taxable15\" = ?, \"TaxableIn15\" = ?, \"SalesTypeName16\" = ?, \"Taxable16\" = ?, \"TaxableIn16\" = ?, \"SalesTypeName17\" = ?, \"Taxable17\" = ?, \"TaxableIn17\" = ?, \"SalesTypeName18\" = ?, \"Taxable18\" = ?, \"TaxableIn18\" = ?, \"SalesTypeName19\" = ?, \"Taxable19\" = ?, \"TaxableIn19\" = ?, \"SalesTypeName20\" = ?, \"Taxable20\" = ?, \"TaxableIn20\" = ?, \"SalesTypeName21\" = ?, \"Taxable21\" = ?, \"TaxableIn21\" = ?, \"SalesTypeName22\" = ?, \"Taxable22\" = ?, \"TaxableIn22\" = ?, \"SalesTypeName23\" = ?, \"Taxable23\" = ?, \"TaxableIn23\" = ?, \"SalesTypeName24\" = ?, \"Taxable24\" = ?, \"TaxableIn24\" = ?, \"SalesTypeName25\" = ?, \"Taxable25\" = ?, \"TaxableIn25\" = ?, \"SalesTypeName26\" = ?, \"Taxable26\" = ?, \"TaxableIn26\" = ?, \"SalesTypeName27\" = ?, \"Taxable27\" = ?, \"TaxableIn27\" = ?, \"CustomField_Label1\" = ?, \"CustomField_Enabled1\" = ?, \"CustomField_Label2\" = ?, \"CustomField_Enabled2\" = ?, \"CustomField_Label3\" = ?, \"CustomField_Enabled3\" = ?, \"CustomField_Label4\" = ?, \"CustomField_Enabled4\" = ?, \"CustomField_Label5\" = ?, \"CustomField_Enabled5\" = ?, \"NextQuote\" = ?, \"DefSalesAcctRecNum\" = ?, \"PayMethodDesc1\" = ?, \"PayMethodDesc2\" = ?, \"PayMethodDesc3\" = ?, \"PayMethodDesc4\" = ?, \"PayMethodDesc5\" = ?, \"PayMethodDesc6\" = ?, \"PayMethodDesc7\" = ?, \"PayMethodDesc8\" = ?, \"PayMethodDesc9\" = ?, \"PayMethodDesc10\" = ?, \"RecentMethodDesc\" = ?, \"NextSO\" = ?, \"szFinChrgShowAs\" = ?, \"MerchantKmsKeyId\" = ?, \"MerchantIdLength\" = ?, \"MerchantId\" = ?, \"MerchantKeyLength\" = ?, \"MerchantKey\" = ?, \"DepositDateOptions\" = ?, \"LastAccountUsed\" = ?, \"NextCCM\" = ?, \"NextEmailInvoice\" = ?, \"NextEmailCCM\" = ?, \"NextEmailQuote\" = ?, \"CreditStatus\" = ?, \"DefPrtStatementType\" = ?, \"NextProposal\" = ?, \"CreditStatusMsg\" = ?";
			}
			else
			{
				// Group numbers other than 0 are refused, consistent with the other group-based
				// overrides.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			return updateColumns;
		}
		
		/// <summary>
		/// Combines the base's WHERE text with the module filter. An empty or null base clause
		/// yields "AcctgModule = 1"; a base clause such as "X = 0" becomes "(X = 0) AND
		/// (AcctgModule = 1)".
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			// Written as a literal, so it must be kept equal to WhereFilter by hand.
			string myWhereClause = "AcctgModule = 1";
			if (whereClause == null || whereClause.Length == 0)
			{
				whereClause = myWhereClause;
			}
			else
			{
				// Each side is bracketed so an OR inside the base clause cannot weaken the module
				// condition.
				whereClause = string.Format("({0}) AND ({1})", whereClause, myWhereClause);
			}

			return whereClause;
		}
		#endregion
	}
}
