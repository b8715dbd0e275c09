/*
 * Moves vendor rows between the Vendors table and VendorDHO objects for a generic maintenance base
 * class, which calls these overrides to learn column names, build SELECT, INSERT and UPDATE text
 * and parameters, and read rows back. Columns form two groups: group 0 holds the vendor's scalar
 * fields, and group 1 holds 42 payment and 42 purchase amounts. Each group's select list and
 * reader must keep the same order, and so must its update column list and parameters. Updates
 * match on GUID and LastUpdateCounter and bump the counter. An insert reads the new record number
 * from an output parameter. Further methods delete address and insurance children and compute
 * balances from JrnlHdr.
 */
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;

	using Sage.Zenvato.DataTypes;
	using Sage.Zenvato.DataTypes.PropertyEnums;

	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	///<summary>
	/// This class deals with moving data from a database and into a DHO.
	///</summary>
	public class VendorDLO : MaintenanceDLO
	{
		#region Constants
		/// <summary>
		/// Largest VendorID length that ValidateKeyLengths accepts; it agrees with the Size of 20
		/// given to the ID parameter in AppendValueParameter. A 21-character ID makes key
		/// validation fail.
		/// </summary>
		private const uint LENGTH_VENDOR_ID = 20U;

		/// <summary>
		/// Stored balance minus posted purchase-module (Module 'P') journal activity dated after
		/// the cutoff, which gives the balance as of that date. Each entry counts as -MainAmount
		/// when JrnlKey_Journal is 4 and as -TotalInvoicePaid otherwise, and that sum is then
		/// subtracted. Example: Balance 500 and one later entry with JrnlKey_Journal 4 and
		/// MainAmount 100 give FutureTrx -100 and a result of 600. The LEFT OUTER JOIN and IFNULL
		/// leave a vendor with no later entries at its stored Balance. The markers are positional:
		/// cutoff date first, VendorID second.
		/// </summary>
		private const string m_currBalSQLStr =
				"SELECT (IFNULL(Balance,0) - IFNULL(JRNL.FutureTrx,0)) as CurrentBalance " +
				"FROM Vendors AS V LEFT OUTER JOIN ( " +
				"SELECT CustVendId, IFNULL(SUM( " +
				"CASE WHEN JrnlKey_Journal = 4 THEN -MainAmount " +
				"ELSE -TotalInvoicePaid END ), 0) " +
				"AS FutureTrx FROM JrnlHdr WHERE (TrxIsPosted=1) AND (Module = 'P') " +
				"AND (TransactionDate > ?) GROUP BY CustVendId ) JRNL " +
				"ON V.VendorRecordNumber = JRNL.CustVendId " +
				"WHERE V.VendorID = ?";

		/// <summary>
		/// Sum of the same signed amounts for posted Module 'P' entries dated on or before the
		/// cutoff, so it covers the range that m_currBalSQLStr leaves out. Because this is a plain
		/// join, a vendor with no such entries, or an unknown VendorID, sums nothing and IFNULL
		/// returns 0. Example: one journal-4 entry with MainAmount 100 and one other entry with
		/// TotalInvoicePaid 40 give -140. The markers are positional: VendorID first, date second,
		/// the reverse of m_currBalSQLStr.
		/// </summary>
		private const string m_calcForwardBalSQLStr =
				"SELECT IFNULL(SUM( " +
				"CASE WHEN JrnlKey_Journal = 4 THEN -MainAmount " +
				"ELSE -TotalInvoicePaid END ), 0) " +
				"FROM Vendors AS V, JrnlHdr AS JRNL WHERE " +
				"V.VendorID = ? AND V.VendorRecordNumber = JRNL.CustVendId AND " +
				"(JRNL.TrxIsPosted=1) AND (JRNL.Module = 'P') AND (JRNL.TransactionDate <= ?)";
		#endregion

		#region Constructors
		/// <summary>
		/// Restrict the constructors to ensure they are only used inside this
		/// singleton.
		/// </summary>
		protected VendorDLO()
			: base()
		{
		}
		#endregion

		#region Implementation
		/// <summary>
		/// The name of the Tablename for this DLO.
		/// </summary>
		public override string TableName { get { return "Vendors"; } }

		/// <summary>
		/// The Names for the Revision Control Column in the Table.
		/// </summary>
		public override string RevisionColumnNames { get { return "LastUpdateCounter"; } }

		/// <summary>
		/// The name of the Inactive column in the table.
		/// </summary>
		protected override string InactiveColumnName { get { return "IsInactive"; } }

		///<summary>
		/// Returns a DHO to the Caller.
		///</summary>
		public override EntityDHO CreateDHO()
		{
			// The base class gets its empty objects here. FillDHOFromReader, AppendValueParameter
			// and the parameter builders all cast the DHO back to VendorDHO, so this must keep
			// returning that type.
			return new VendorDHO();
		}

		/// <summary>
		/// Takes in a enumerated value known to the DLO and returns the associated column name.
		/// </summary>
		/// <param name="value">Enumerated value associated with the column.</param>
		/// <returns>Column name.</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			// Stays null for any enum value without a case below, so an unmapped property gives
			// null rather than an exception.
			string result = null;

			// Several property names differ from their columns: Description maps to Name, ID to
			// VendorID, Revision to LastUpdateCounter and GLAccountNumber to GLAcntNumber. This
			// table and ColumnNameFromProperty must list the same pairs.
			switch ((VendorProperty)value)
			{
				case VendorProperty.Balance: result = "Balance"; break;
				case VendorProperty.Contact: result = "Contact"; break;
				case VendorProperty.DefaultCashAccount: result = "DefCashAcct_RecNum"; break;
				case VendorProperty.DefaultPaymentMethod: result = "DefaultPaymentMethod"; break;
				case VendorProperty.Description: result = "Name"; break;
				case VendorProperty.Email: result = "Email"; break;
				case VendorProperty.EmpRecordNumber: result = "EmpRecordNumber"; break;
				case VendorProperty.FAXNumber: result = "FAXNumber"; break;
				case VendorProperty.FederalEIN: result = "FederalEIN"; break;
				case VendorProperty.FlagsformDelivery: result = "FlagsFormDelivery"; break;
				case VendorProperty.GLAccountNumber: result = "GLAcntNumber"; break;
				case VendorProperty.Guid: result = "GUID"; break;
				case VendorProperty.ID: result = "VendorID"; break;
				case VendorProperty.IsInactive: result = "IsInactive"; break;
				case VendorProperty.LastInvoiceAmount: result = "LastInvoiceAmount"; break;
				case VendorProperty.LastInvoiceDate: result = "LastInvoiceDate"; break;
				case VendorProperty.LastPaymentAmount: result = "LastPaymentAmount"; break;
				case VendorProperty.LastPaymentDate: result = "LastPaymentDate"; break;
				case VendorProperty.OurAccountWithThem: result = "OurAccountWithThem"; break;
				case VendorProperty.PaymentsAddressType: result = "Payments_AddrType"; break;
				case VendorProperty.PhoneNumber: result = "PhoneNumber"; break;
				case VendorProperty.PhoneNumber2: result = "PhoneNumber2"; break;
				case VendorProperty.POAddressType: result = "PO_AddrType"; break;
				case VendorProperty.RecordNumber: result = "VendorRecordNumber"; break;
				case VendorProperty.ReplaceItemIDFormOpt: result = "ReplaceItemIDFormOpt"; break;
				case VendorProperty.Revision: result = "LastUpdateCounter"; break;
				case VendorProperty.ShipmentsAddressType: result = "Shipments_AddrType"; break;
				case VendorProperty.ShipVia: result = "ShipViaCode"; break;
				case VendorProperty.Terms_DueDays: result = "DueDays"; break;
				case VendorProperty.Terms_DiscountDays: result = "DiscountDays"; break;
				case VendorProperty.Terms_DiscountPercent: result = "DiscountPercent"; break;
				// Terms_CreditLimit and Terms_ChargeInterest live in columns named
				// CreditLimitNotUsed and UnusedCharge. The select, insert and update lists use
				// those same column names.
				case VendorProperty.Terms_CreditLimit: result = "CreditLimitNotUsed"; break;
				case VendorProperty.Terms_ChargeInterest: result = "UnusedCharge"; break;
				case VendorProperty.Terms_IsCOD: result = "TermsCOD"; break;
				case VendorProperty.Terms_IsPrepay: result = "TermsPrepay"; break;
				case VendorProperty.Terms_DayIsActual: result = "TermsDaysIsActual"; break;
				case VendorProperty.Terms_IsDueMonthEnd: result = "TermsDueMonthEnd"; break;
				case VendorProperty.Typeof1099: result = "Typeof1099"; break;
				case VendorProperty.UseBillPay: result = "UseBillPay"; break;
				case VendorProperty.UsePaymentDefaults: result = "UsePaymentDefaults"; break;
				case VendorProperty.UseStandardTerms: result = "UseStdTerms"; break;
				case VendorProperty.VendorSince: result = "VendorSince"; break;
				case VendorProperty.VendorType: result = "VendorType"; break;
				case VendorProperty.WebAddress: result = "WebAddress"; break;
				case VendorProperty.Notes: result = "Notes"; break;
				case VendorProperty.LastSavedAt: result = "LastSavedAt"; break;
			}

			return result;
		}

		/// <summary>
		/// Takes in a string name for a column affiliated with a property in the DHO and returns the column name.
		/// </summary>
		/// <param name="propertyName">String name for a property found in the DHO.</param>
		/// <returns>Column name.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			// Null is returned for any name not matched below. The switch compares strings
			// exactly, so "id" does not find VendorID.
			string result = null;

			// Same pairs as ColumnNameFromEnum, keyed by the property's name as a string; for
			// example "Description" yields Name and "Revision" yields LastUpdateCounter.
			switch (propertyName)
			{
				case "Balance": result = "Balance"; break;
				case "Contact": result = "Contact"; break;
				case "DefaultCashAccount": result = "DefCashAcct_RecNum"; break;
				case "DefaultPaymentMethod": result = "DefaultPaymentMethod"; break;
				case "Description": result = "Name"; break;
				case "Email": result = "Email"; break;
				case "EmpRecordNumber": result = "EmpRecordNumber"; break;
				case "FAXNumber": result = "FAXNumber"; break;
				case "FederalEIN": result = "FederalEIN"; break;
				case "FlagsformDelivery": result = "FlagsFormDelivery"; break;
				case "GLAccountNumber": result = "GLAcntNumber"; break;
				case "Guid": result = "GUID"; break;
				case "ID": result = "VendorID"; break;
				case "IsInactive": result = "IsInactive"; break;
				case "LastInvoiceAmount": result = "LastInvoiceAmount"; break;
				case "LastInvoiceDate": result = "LastInvoiceDate"; break;
				case "LastPaymentAmount": result = "LastPaymentAmount"; break;
				case "LastPaymentDate": result = "LastPaymentDate"; break;
				case "OurAccountWithThem": result = "OurAccountWithThem"; break;
				case "PaymentsAddressType": result = "Payments_AddrType"; break;
				case "PhoneNumber": result = "PhoneNumber"; break;
				case "PhoneNumber2": result = "PhoneNumber2"; break;
				case "POAddressType": result = "PO_AddrType"; break;
				case "RecordNumber": result = "VendorRecordNumber"; break;
				case "ReplaceItemIDFormOpt": result = "ReplaceItemIDFormOpt"; break;
				case "Revision": result = "LastUpdateCounter"; break;
				case "ShipmentsAddressType": result = "Shipments_AddrType"; break;
				case "ShipVia": result = "ShipViaCode"; break;
				case "Terms_DueDays": result = "DueDays"; break;
				case "Terms_DiscountDays": result = "DiscountDays"; break;
				case "Terms_DiscountPercent": result = "DiscountPercent"; break;
				case "Terms_CreditLimit": result = "CreditLimitNotUsed"; break;
				case "Terms_ChargeInterest": result = "UnusedCharge"; break;
				case "Terms_IsCOD": result = "TermsCOD"; break;
				case "Terms_IsPrepay": result = "TermsPrepay"; break;
				case "Terms_DayIsActual": result = "TermsDaysIsActual"; break;
				case "Terms_IsDueMonthEnd": result = "TermsDueMonthEnd"; break;
				case "Typeof1099": result = "Typeof1099"; break;
				case "UseBillPay": result = "UseBillPay"; break;
				case "UsePaymentDefaults": result = "UsePaymentDefaults"; break;
				case "UseStandardTerms": result = "UseStdTerms"; break;
				case "VendorSince": result = "VendorSince"; break;
				case "VendorType": result = "VendorType"; break;
				case "WebAddress": result = "WebAddress"; break;
				case "Notes": result = "Notes"; break;
				case "LastSavedAt": result = "LastSavedAt"; break;
			}

			return result;
		}

		/// <summary>
		/// Create and append a parameter for a value field to the db command.
		/// </summary>
		/// <param name="command">The command to add the parameter to.</param>
		/// <param name="parameterName">The name of the parameter.</param>
		/// <param name="sortOrder">The value sort order.</param>
		/// <param name="dho">The dho with the value to add.</param>
		/// <returns>The parameter added to the db command.</returns>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The cast throws InvalidCastException if a DHO of another type is passed in.
			VendorDHO vendorDHO = (VendorDHO)dho;
			// The parameter is created by the command, so it is of the provider's parameter type.
			// It is added to the command only after the switch has set its value and type.
			IDbDataParameter parameter = command.CreateParameter();

			// sortOrder.Property names the property the value comes from. The matching case sets
			// Value and DbType, and for strings and decimals also Size or Precision and Scale.
			switch ((VendorProperty)sortOrder.Property)
			{
				case VendorProperty.Balance:
					parameter.Value = vendorDHO.Balance;
					parameter.DbType = DbType.Decimal;
					// Every money and percentage value in this class uses precision 39 and scale
					// 19, here and in the insert and update builders.
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case VendorProperty.Contact:
					parameter.Value = vendorDHO.Contact;
					parameter.DbType = DbType.String;
					// String sizes follow the column widths: 20 for ID, phone, fax, EIN, contact
					// and ship-via, 39 for the name, 64 for email, 25 for the account text, 8 for
					// vendor type, and 255 for web address and notes.
					parameter.Size = 20;
					break;
				case VendorProperty.DefaultCashAccount:
					parameter.Value = vendorDHO.DefaultCashAccount;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.DefaultPaymentMethod:
					parameter.Value = vendorDHO.DefaultPaymentMethod;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.Description:
					parameter.Value = vendorDHO.Description;
					parameter.DbType = DbType.String;
					parameter.Size = 39;
					break;
				case VendorProperty.Email:
					parameter.Value = vendorDHO.Email;
					parameter.DbType = DbType.String;
					parameter.Size = 64;
					break;
				case VendorProperty.EmpRecordNumber:
					parameter.Value = vendorDHO.EmpRecordNumber;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.FAXNumber:
					parameter.Value = vendorDHO.FAXNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case VendorProperty.FederalEIN:
					parameter.Value = vendorDHO.FederalEIN;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case VendorProperty.FlagsformDelivery:
					parameter.Value = vendorDHO.FlagsformDelivery;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.GLAccountNumber:
					parameter.Value = vendorDHO.GLAccountNumber;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.Guid:
					// The Guid is sent as its 16-byte array with DbType.Binary, the same type that
					// TypeFromEnum reports for Guid.
					parameter.Value = vendorDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case VendorProperty.ID:
					parameter.Value = vendorDHO.ID;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case VendorProperty.IsInactive:
					// Booleans go out as DbType.Byte, which pairs with the GetBooleanByte reads in
					// FillDHOFromReader.
					parameter.Value = vendorDHO.IsInactive;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.LastInvoiceAmount:
					parameter.Value = vendorDHO.LastInvoiceAmount;
					parameter.DbType = DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case VendorProperty.LastInvoiceDate:
					parameter.Value = vendorDHO.LastInvoiceDate;
					// LastInvoiceDate, LastPaymentDate and VendorSince are sent as DbType.Date,
					// while LastSavedAt is sent as DbType.DateTime and keeps its time of day.
					parameter.DbType = DbType.Date;
					break;
				case VendorProperty.LastPaymentAmount:
					parameter.Value = vendorDHO.LastPaymentAmount;
					parameter.DbType = DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case VendorProperty.LastPaymentDate:
					parameter.Value = vendorDHO.LastPaymentDate;
					parameter.DbType = DbType.Date;
					break;
				case VendorProperty.OurAccountWithThem:
					parameter.Value = vendorDHO.OurAccountWithThem;
					parameter.DbType = DbType.String;
					parameter.Size = 25;
					break;
				case VendorProperty.PaymentsAddressType:
					parameter.Value = vendorDHO.PaymentsAddressType;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.PhoneNumber:
					parameter.Value = vendorDHO.PhoneNumber;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case VendorProperty.PhoneNumber2:
					parameter.Value = vendorDHO.PhoneNumber2;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case VendorProperty.POAddressType:
					parameter.Value = vendorDHO.POAddressType;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.RecordNumber:
					parameter.Value = vendorDHO.RecordNumber;
					// RecordNumber is sent as a signed Int32, matching the GetInt32 read in
					// FillDHOFromReader.
					parameter.DbType = DbType.Int32;
					break;
				case VendorProperty.ReplaceItemIDFormOpt:
					parameter.Value = vendorDHO.ReplaceItemIDFormOpt;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.Revision:
					parameter.Value = vendorDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.ShipmentsAddressType:
					parameter.Value = vendorDHO.ShipmentsAddressType;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.ShipVia:
					parameter.Value = vendorDHO.ShipVia;
					parameter.DbType = DbType.String;
					parameter.Size = 20;
					break;
				case VendorProperty.Terms_DueDays:
					// Terms values come from the nested Terms object rather than from the vendor
					// itself. Day counts are sent as UInt16.
					parameter.Value = vendorDHO.Terms.DueDays;
					parameter.DbType = DbType.UInt16;
					break;
				case VendorProperty.Terms_DiscountDays:
					parameter.Value = vendorDHO.Terms.DiscountDays;
					parameter.DbType = DbType.UInt16;
					break;
				case VendorProperty.Terms_DiscountPercent:
					parameter.Value = vendorDHO.Terms.DiscountPercent;
					parameter.DbType = DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case VendorProperty.Terms_CreditLimit:
					parameter.Value = vendorDHO.Terms.CreditLimit;
					parameter.DbType = DbType.Decimal;
					parameter.Precision = 39;
					parameter.Scale = 19;
					break;
				case VendorProperty.Terms_ChargeInterest:
					parameter.Value = vendorDHO.Terms.ChargeInterest;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.Terms_IsCOD:
					parameter.Value = vendorDHO.Terms.IsCOD;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.Terms_IsPrepay:
					parameter.Value = vendorDHO.Terms.IsPrepay;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.Terms_DayIsActual:
					parameter.Value = vendorDHO.Terms.DayIsActual;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.Terms_IsDueMonthEnd:
					parameter.Value = vendorDHO.Terms.IsDueMonthEnd;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.Typeof1099:
					parameter.Value = vendorDHO.Typeof1099;
					parameter.DbType = DbType.UInt16;
					break;
				case VendorProperty.UseBillPay:
					parameter.Value = vendorDHO.UseBillPay;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.UsePaymentDefaults:
					parameter.Value = vendorDHO.UsePaymentDefaults;
					// FillDHOFromReader turns the stored number back into true for any non-zero
					// value.
					parameter.DbType = DbType.UInt32;
					break;
				case VendorProperty.UseStandardTerms:
					parameter.Value = vendorDHO.UseStandardTerms;
					parameter.DbType = DbType.Byte;
					break;
				case VendorProperty.VendorSince:
					parameter.Value = vendorDHO.VendorSince;
					parameter.DbType = DbType.Date;
					break;
				case VendorProperty.VendorType:
					parameter.Value = vendorDHO.VendorType;
					parameter.DbType = DbType.String;
					parameter.Size = 8;
					break;
				case VendorProperty.WebAddress:
					parameter.Value = vendorDHO.WebAddress;
					parameter.DbType = DbType.String;
					parameter.Size = 255;
					break;
				case VendorProperty.Notes:
					parameter.Value = vendorDHO.Notes;
					parameter.DbType = DbType.String;
					parameter.Size = 255;
					break;
				case VendorProperty.LastSavedAt:
					parameter.Value = vendorDHO.LastSavedAt;
					parameter.DbType = DbType.DateTime;
					break;

				// Any property without a case ends here with InvalidCastException.
				// ColumnNameFromEnum behaves differently and returns null for the same input.
				default:
					throw new InvalidCastException("Unknown property given.");
			}

			// The name is set once, after the switch, so each case deals only with value and type.
			// The parameter is appended to command.Parameters and also returned, so the caller can
			// adjust it further.
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		/// <summary>
		/// Call the key to determine the column names
		/// </summary>
		/// <param name="key">The key used to determine the columns</param>
		/// <returns>An array containing column names</returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] names = null;

			// The key type is tested by its generic shape. Column order matters: for KeyInfo<bool,
			// string>, key value 0 pairs with IsInactive and key value 1 with VendorID.
			// ValidateKeyLengths and GetKeyFromReader both rely on that order.
			if (key is KeyInfo<bool, string>)
			{
				names = new string[] { "IsInactive", "VendorID" };
			}
			else if (key is KeyInfo<int>)
			{
				// An int key selects by the numeric record number, which is the key form
				// DeleteChildrenOf builds for child lookups.
				names = new string[] { "VendorRecordNumber" };
			}
			else if (key is KeyInfo<Guid>)
			{
				// A Guid key selects by the GUID column, the same column the update where clause
				// matches on.
				names = new string[] { "GUID" };
			}
			else if (key is KeyInfo<string>)
			{
				names = new string[] { "VendorID" };
			}
			else
			{
				// Unrecognised key types are logged before the ArgumentException is thrown.
				// ValidateKeyLengths also ends up here for such keys, because it calls this method
				// first.
				Log.Error(LogFile.LogCategory.Data, "Bad key type given for Vendor");
				throw new ArgumentException("Unknown key type", "key");
			}

			return names;
		}

		/// <summary>
		/// Validate the lenth of the key column names
		/// </summary>
		/// <param name="key">The key containing the columns</param>
		/// <returns>True = all columns valid</returns>
		protected override bool ValidateKeyLengths(KeyInfoBase key)
		{
			bool isValid = true;
			// The column list drives the loop, so each key value is checked against the column at
			// the same index.
			string[] columnNames = LookupKeyColumnNames(key);
			for (int index = 0; index < columnNames.Length; index++)
			{
				string columnName = columnNames[index];

				// Only VendorID values are length-checked; values for IsInactive,
				// VendorRecordNumber and GUID pass without a check. Example: KeyInfo<bool,
				// string>(false, a 21-character ID) passes index 0 and fails at index 1, because
				// 21 > 20.
				if (columnName == "VendorID")
				{
					// The key value is expected to be a string whenever its column is VendorID.
					isValid = (key.KeyValue(index) as string).Length <= LENGTH_VENDOR_ID;
				}
				// The loop stops at the first value that is too long, and later values are not
				// examined.
				if (!isValid)
				{
					break;
				}
			}
			return isValid;
		}

		/// <summary>
		/// Retrieve the key from the reader for the specified key type.
		/// </summary>
		/// <param name="reader">The data reader to pull the key from.</param>
		/// <param name="keyInfoType">The type of key to return.</param>
		/// <returns>The key from the reader in the specified type.</returns>
		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
			// For the two-part key, the row must hold IsInactive as a byte-backed boolean in
			// column 0 and VendorID in column 1, the order LookupKeyColumnNames gives. Every other
			// key type is read by the base class.
			if (keyInfoType is KeyInfo<bool, string>)
			{
				bool isInActive = EntityDLO.GetBooleanByte(reader, 0);
				string id = EntityDLO.GetString(reader, 1);
				key = new KeyInfo<bool, string>(isInActive, id);
			}
			else
			{
				key = base.GetKeyFromReader(reader, keyInfoType);
			}
			return key;
		}

		/// <summary>
		/// Perform any task required after the command has been executed.
		/// </summary>
		/// <param name="operation">The type of operation being performed.</param>
		/// <param name="dho">The DHO causing the command to be executed (may be null).</param>
		/// <param name="groupNumber">The group the command was being executed for.</param>
		/// <param name="dbOperation">The db operation to execute the command on.</param>
		/// <param name="command">The command calling this function.</param>
		protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber,
			DbOperationContext dbOperation, IDbCommand command)
		{
			// The base handling runs first; the vendor-specific step adds only the read-back of
			// the record number.
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			// Only inserts are handled here. The Select calls made from DeleteChildrenOf pass a
			// null DHO, and this test keeps them away from the cast below.
			if (operation == EntityDLO.DbOperationType.Insert)
			{
				VendorDHO vendorDHO = (VendorDHO)dho;
				// The read-back happens only for group 0 and only when the DHO reports IsAdded.
				if (groupNumber == 0 && vendorDHO.IsAdded)
				{
					// The generated number is taken from index 0 of the command's parameters.
					// AddInsertCommandParametersForDHO adds the :VendorRecordNumber output
					// parameter before any of its other parameters, so moving that line would put
					// a different value here. If the slot does not hold an IDbDataParameter,
					// RecordNumber is left unchanged.
					IDbDataParameter parameter = command.Parameters[0] as IDbDataParameter;
					if (parameter != null)
					{
						// Convert.ToInt32 accepts whatever numeric type the provider returns for
						// the UInt32 output, and throws OverflowException for values above
						// int.MaxValue.
						vendorDHO.RecordNumber = Convert.ToInt32(parameter.Value);
					}
				}
			}
		}


		/// <summary>
		/// Fill the specified groups columns in a DHO from a reader
		/// </summary>
		/// <param name="groupNumber">The group to fill</param>
		/// <param name="record">The reader containing the group columns</param>
		/// <param name="baseDHO">The DHO to fill</param>
		/// <param name="currentColumn">The current column being read (0 based index)</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its own columns first and advances currentColumn past them, so the
			// reads below start right after the columns the base placed at the front of the select
			// list.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			VendorDHO dho = (VendorDHO)baseDHO;

			// Each group reads exactly as many columns as SelectFieldsForGroup lists for it, in
			// exactly that order: 51 for group 0 and 84 for group 1. A column added to only one of
			// the two places shifts every later value into the wrong property.
			switch (groupNumber)
			{
				case 0:
					// Normal fields
					dho.Balance = EntityDLO.GetDecimal(record, currentColumn++);
					dho.Contact = EntityDLO.GetString(record, currentColumn++);
					// Custom fields
					for (int index = 0; index < 5; index++)
					{
						// CustomField0 to CustomField4 fill CustomFields[0] to [4]. Example: if
						// the base reads no columns, Balance is column 0, Contact is 1, the custom
						// fields are 2 through 6 and DefCashAcct_RecNum is 7.
						dho.CustomFields[index] = EntityDLO.GetString(record, currentColumn++);
					}
					// Several unsigned columns are read as UInt32 and cast to int for the DHO; the
					// insert and update builders cast them back with (uint).
					dho.DefaultCashAccount = (int)EntityDLO.GetUInt32(record, currentColumn++);
					dho.DefaultPaymentMethod = EntityDLO.GetUInt32(record, currentColumn++);
					dho.Description = EntityDLO.GetString(record, currentColumn++);
					dho.Email = EntityDLO.GetString(record, currentColumn++);
					dho.EmpRecordNumber = (int)EntityDLO.GetUInt32(record, currentColumn++);
					dho.FAXNumber = EntityDLO.GetString(record, currentColumn++);
					dho.FederalEIN = EntityDLO.GetString(record, currentColumn++);
					dho.FlagsformDelivery = EntityDLO.GetUInt32(record, currentColumn++);
					dho.GLAccountNumber = (int)EntityDLO.GetUInt32(record, currentColumn++);
					dho.Guid = EntityDLO.GetGuid(record, currentColumn++);
					dho.ID = EntityDLO.GetString(record, currentColumn++);
					dho.IsInactive = EntityDLO.GetBooleanByte(record, currentColumn++);
					dho.LastInvoiceAmount = EntityDLO.GetDecimal(record, currentColumn++);
					dho.LastInvoiceDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
					dho.LastPaymentAmount = EntityDLO.GetDecimal(record, currentColumn++);
					dho.LastPaymentDate = EntityDLO.GetNullableDateTime(record, currentColumn++);
					dho.OurAccountWithThem = EntityDLO.GetString(record, currentColumn++);
					dho.PaymentsAddressType = (int)EntityDLO.GetUInt32(record, currentColumn++);
					dho.PhoneNumber = EntityDLO.GetString(record, currentColumn++);
					dho.PhoneNumber2 = EntityDLO.GetString(record, currentColumn++);
					dho.POAddressType = (int)EntityDLO.GetUInt32(record, currentColumn++);
					dho.RecordNumber = EntityDLO.GetInt32(record, currentColumn++);
					dho.ReplaceItemIDFormOpt = (ItemIDReplacement)EntityDLO.GetUInt32(record, currentColumn++);
					// The stored counter becomes the DHO's revision. The insert, update and
					// where-clause builders later send this number, or this number plus one, back
					// to the database.
					dho.MyRevision.RevisionNumber = EntityDLO.GetUInt32(record, currentColumn++);
					dho.ShipmentsAddressType = (int)EntityDLO.GetUInt32(record, currentColumn++);
					dho.ShipVia = EntityDLO.GetString(record, currentColumn++);
					dho.Terms.DueDays = EntityDLO.GetUInt16(record, currentColumn++);
					dho.Terms.DiscountDays = EntityDLO.GetUInt16(record, currentColumn++);
					dho.Terms.DiscountPercent = EntityDLO.GetDecimal(record, currentColumn++);
					dho.Terms.CreditLimit = EntityDLO.GetDecimal(record, currentColumn++);
					dho.Terms.ChargeInterest = EntityDLO.GetBooleanByte(record, currentColumn++);
					dho.Terms.IsCOD = EntityDLO.GetBooleanByte(record, currentColumn++);
					dho.Terms.IsPrepay = EntityDLO.GetBooleanByte(record, currentColumn++);
					dho.Terms.DayIsActual = EntityDLO.GetBooleanByte(record, currentColumn++);
					dho.Terms.IsDueMonthEnd = EntityDLO.GetBooleanByte(record, currentColumn++);
					dho.Typeof1099 = (TypeOf1099)EntityDLO.GetUInt16(record, currentColumn++);
					dho.UseBillPay = EntityDLO.GetBooleanByte(record, currentColumn++);
					// The value is stored as a number, and any non-zero value reads as true.
					dho.UsePaymentDefaults = EntityDLO.GetUInt32(record, currentColumn++) != 0;
					dho.UseStandardTerms = EntityDLO.GetBooleanByte(record, currentColumn++);
					// VendorSince, LastInvoiceDate and LastPaymentDate are read as nullable dates;
					// LastSavedAt below is read as a plain DateTime.
					dho.VendorSince = EntityDLO.GetNullableDateTime(record, currentColumn++);
					dho.VendorType = EntityDLO.GetString(record, currentColumn++);
					dho.WebAddress = EntityDLO.GetString(record, currentColumn++);
					dho.Notes = EntityDLO.GetString(record, currentColumn++);
					// LastSavedAt is the last group 0 column. After it, and so after every group 0
					// assignment, the object is set unchanged. Group 1 does not touch that flag.
					dho.LastSavedAt = EntityDLO.GetDateTime(record, currentColumn++);

					// Set unchanged the DHO
					dho.IsUnchanged = true;
					break;

				// Group 1 reads the 42 Payments columns first and then the 42 Purchases columns,
				// as SelectFieldsForGroup lists them. Array index 0 receives Payments1 and index
				// 41 receives Payments42.
				case 1:
					// Normal fields
					for (int month = 0; month < 42; month++)
					{
						dho.Payments[month] = EntityDLO.GetDecimal(record, currentColumn++);
					}
					for (int month = 0; month < 42; month++)
					{
						dho.Purchases[month] = EntityDLO.GetDecimal(record, currentColumn++);
					}
					break;

				default:
					// Vendors have only groups 0 and 1, and any other number is rejected. The
					// select, update-column and update-parameter methods repeat the same check.
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// The initial fields for a select statement for a group
		/// </summary>
		/// <param name="groupNumber">The group number to get fields for</param>
		/// <returns>The columns separated by commas</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// Base columns, if any, come first and are joined to the vendor columns with a comma.
			// If the base returns nothing, the vendor list stands alone.
			string fields = base.SelectFieldsForGroup(groupNumber);
			if (fields != null && fields.Length > 0)
				fields += ", ";

			switch (groupNumber)
			{
				case 0:
					// Fifty-one quoted column names, in the order FillDHOFromReader reads them.
					// This order is separate from the update column list, which has its own
					// matching parameter list.
					fields +=
						"\"Balance\", \"Contact\", \"CustomField0\", \"CustomField1\", \"CustomField2\", \"CustomField3\", " +
						"\"CustomField4\", \"DefCashAcct_RecNum\", \"DefaultPaymentMethod\", \"Name\", \"Email\", \"EmpRecordNumber\", \"FAXNumber\", " +
						"\"FederalEIN\", \"FlagsFormDelivery\", \"GLAcntNumber\", \"GUID\", \"VendorID\", \"IsInactive\", \"LastInvoiceAmount\", " +
						"\"LastInvoiceDate\", \"LastPaymentAmount\", \"LastPaymentDate\", \"OurAccountWithThem\", \"Payments_AddrType\", " +
						"\"PhoneNumber\", \"PhoneNumber2\", \"PO_AddrType\", \"VendorRecordNumber\", \"ReplaceItemIDFormOpt\", " +
						"\"LastUpdateCounter\", \"Shipments_AddrType\", \"ShipViaCode\", \"DueDays\", \"DiscountDays\", \"DiscountPercent\", " +
						"\"CreditLimitNotUsed\", \"UnusedCharge\", \"TermsCOD\", \"TermsPrepay\", \"TermsDaysIsActual\", \"TermsDueMonthEnd\", " +
						"\"Typeof1099\", \"UseBillPay\", \"UsePaymentDefaults\", \"UseStdTerms\", \"VendorSince\", \"VendorType\", " +
						"\"WebAddress\", \"Notes\", \"LastSavedAt\"";
					break;

				case 1:
					// Payments1 to Payments42, then Purchases1 to Purchases42: 84 columns matching
					// the two loops in FillDHOFromReader. The group 1 update list puts Purchases
					// first instead, so the two orders must not be mixed up.
					fields +=
						"\"Payments1\", \"Payments2\", \"Payments3\", \"Payments4\", \"Payments5\", \"Payments6\", " +
						"\"Payments7\", \"Payments8\", \"Payments9\", \"Payments10\", \"Payments11\", \"Payments12\", " +
						"\"Payments13\", \"Payments14\", \"Payments15\", \"Payments16\", \"Payments17\", \"Payments18\", " +
						"\"Payments19\", \"Payments20\", \"Payments21\", \"Payments22\", \"Payments23\", \"Payments24\", " +
						"\"Payments25\", \"Payments26\", \"Payments27\", \"Payments28\", \"Payments29\", \"Payments30\", " +
						"\"Payments31\", \"Payments32\", \"Payments33\", \"Payments34\", \"Payments35\", \"Payments36\", " +
						"\"Payments37\", \"Payments38\", \"Payments39\", \"Payments40\", \"Payments41\", \"Payments42\", " +
						"\"Purchases1\", \"Purchases2\", \"Purchases3\", \"Purchases4\", \"Purchases5\", \"Purchases6\", " +
						"\"Purchases7\", \"Purchases8\", \"Purchases9\", \"Purchases10\", \"Purchases11\", \"Purchases12\", " +
						"\"Purchases13\", \"Purchases14\", \"Purchases15\", \"Purchases16\", \"Purchases17\", \"Purchases18\", " +
						"\"Purchases19\", \"Purchases20\", \"Purchases21\", \"Purchases22\", \"Purchases23\", \"Purchases24\", " +
						"\"Purchases25\", \"Purchases26\", \"Purchases27\", \"Purchases28\", \"Purchases29\", \"Purchases30\", " +
						"\"Purchases31\", \"Purchases32\", \"Purchases33\", \"Purchases34\", \"Purchases35\", \"Purchases36\", " +
						"\"Purchases37\", \"Purchases38\", \"Purchases39\", \"Purchases40\", \"Purchases41\", \"Purchases42\"";
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}

			return fields;
		}

		/// <summary>
		/// Add parameters for the insert command to use on the DHO
		/// </summary>
		/// <param name="baseDHO">The DHO with the insert data</param>
		/// <param name="command">The command to add the parameters to</param>
		/// <param name="dbOperation">The DbOperation</param>
		/// <param name="isReusingCmd">True = the command is being re-used and shouldn't create new parameters</param>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Base parameters are added first, and the vendor parameters follow in the order
			// below.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;

			VendorDHO dho = (VendorDHO)baseDHO;

			// An output parameter that starts at 0. After the insert runs, PostExecuteCommand
			// copies its value into RecordNumber, reading it from index 0, so it must stay the
			// first parameter this method adds.
			parameter = AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.UInt32, 0);
			parameter.Direction = ParameterDirection.Output;

			// The remaining parameters are named after their insert columns. Casts to uint and
			// ushort turn the DHO's int and enum values into the unsigned types the columns use.
			parameter = AddParameter(command, isReusingCmd, ":VendorID", DbType.String, dho.ID);
			parameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
			parameter = AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Description);
			parameter = AddParameter(command, isReusingCmd, ":VendorType", DbType.String, dho.VendorType);
			parameter = AddParameter(command, isReusingCmd, ":Contact", DbType.String, dho.Contact);
			parameter = AddParameter(command, isReusingCmd, ":PhoneNumber", DbType.String, dho.PhoneNumber);
			parameter = AddParameter(command, isReusingCmd, ":FAXNumber", DbType.String, dho.FAXNumber);
			parameter = AddParameter(command, isReusingCmd, ":FederalEIN", DbType.String, dho.FederalEIN);
			parameter = AddParameter(command, isReusingCmd, ":UseStdTerms", DbType.Byte, dho.UseStandardTerms);
			parameter = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.UInt32, (uint)dho.GLAccountNumber);
			parameter = AddParameter(command, isReusingCmd, ":Balance", DbType.Decimal, dho.Balance);
			// Each decimal parameter gets precision 39 and scale 19 through the returned
			// parameter, right after it is added.
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":VendorSince", DbType.Date, dho.VendorSince);
			parameter = AddParameter(command, isReusingCmd, ":Typeof1099", DbType.UInt16, (ushort)dho.Typeof1099);
			parameter = AddParameter(command, isReusingCmd, ":LastInvoiceDate", DbType.Date, dho.LastInvoiceDate);
			parameter = AddParameter(command, isReusingCmd, ":LastInvoiceAmount", DbType.Decimal, dho.LastInvoiceAmount);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":LastPaymentDate", DbType.Date, dho.LastPaymentDate);
			parameter = AddParameter(command, isReusingCmd, ":LastPaymentAmount", DbType.Decimal, dho.LastPaymentAmount);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":DueDays", DbType.UInt16, dho.Terms.DueDays);
			parameter = AddParameter(command, isReusingCmd, ":DiscountDays", DbType.UInt16, dho.Terms.DiscountDays);
			parameter = AddParameter(command, isReusingCmd, ":DiscountPercent", DbType.Decimal, dho.Terms.DiscountPercent);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":CreditLimitNotUsed", DbType.Decimal, dho.Terms.CreditLimit);
			parameter.Precision = 39;
			parameter.Scale = 19;
			parameter = AddParameter(command, isReusingCmd, ":UnusedCharge", DbType.Byte, dho.Terms.ChargeInterest);
			parameter = AddParameter(command, isReusingCmd, ":TermsCOD", DbType.Byte, dho.Terms.IsCOD);
			parameter = AddParameter(command, isReusingCmd, ":TermsPrepay", DbType.Byte, dho.Terms.IsPrepay);
			parameter = AddParameter(command, isReusingCmd, ":TermsDaysIsActual", DbType.Byte, dho.Terms.DayIsActual);
			parameter = AddParameter(command, isReusingCmd, ":TermsDueMonthEnd", DbType.Byte, dho.Terms.IsDueMonthEnd);
			parameter = AddParameter(command, isReusingCmd, ":IsInactive", DbType.Byte, dho.IsInactive);
			// Five custom field parameters, CustomField0 to CustomField4, filled from
			// CustomFields[0] to [4].
			for (int customFieldNum = 0; customFieldNum <= 4; customFieldNum++)
			{
				parameter = AddParameter(command, isReusingCmd, string.Format(":CustomField{0}", customFieldNum), DbType.String, dho.CustomFields[customFieldNum]);
			}
			parameter = AddParameter(command, isReusingCmd, ":PhoneNumber2", DbType.String, dho.PhoneNumber2);
			parameter = AddParameter(command, isReusingCmd, ":ShipViaCode", DbType.String, dho.ShipVia);
			parameter = AddParameter(command, isReusingCmd, ":OurAccountWithThem", DbType.String, dho.OurAccountWithThem);
			parameter = AddParameter(command, isReusingCmd, ":Email", DbType.String, dho.Email);
			parameter = AddParameter(command, isReusingCmd, ":WebAddress", DbType.String, dho.WebAddress);
			parameter = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)dho.EmpRecordNumber);
			parameter = AddParameter(command, isReusingCmd, ":FlagsFormDelivery", DbType.UInt32, dho.FlagsformDelivery);
			parameter = AddParameter(command, isReusingCmd, ":ReplaceItemIDFormOpt", DbType.UInt32, (uint)dho.ReplaceItemIDFormOpt);
			parameter = AddParameter(command, isReusingCmd, ":Shipments_AddrType", DbType.UInt32, (uint)dho.ShipmentsAddressType);
			parameter = AddParameter(command, isReusingCmd, ":PO_AddrType", DbType.UInt32, (uint)dho.POAddressType);
			parameter = AddParameter(command, isReusingCmd, ":Payments_AddrType", DbType.UInt32, (uint)dho.PaymentsAddressType);
			parameter = AddParameter(command, isReusingCmd, ":UseBillPay", DbType.Byte, dho.UseBillPay);
			parameter = AddParameter(command, isReusingCmd, ":UsePaymentDefaults", DbType.UInt32, dho.UsePaymentDefaults);
			parameter = AddParameter(command, isReusingCmd, ":DefaultPaymentMethod", DbType.UInt32, dho.DefaultPaymentMethod);
			parameter = AddParameter(command, isReusingCmd, ":DefCashAcct_RecNum", DbType.UInt32, (uint)dho.DefaultCashAccount);
			parameter = AddParameter(command, isReusingCmd, ":Notes", DbType.String, dho.Notes);
			// A new row is written with its revision already advanced by one, e.g. RevisionNumber
			// 0 is stored as 1. Updates instead pass the current number and let the SQL add one.
			parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
			parameter = AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, dho.LastSavedAt);
		}

		/// <summary>
		/// Add update parameters to an update command
		/// </summary>
		/// <param name="groupNumber">The group of columns to update</param>
		/// <param name="baseDHO">The DHO</param>
		/// <param name="command">The command to add parameters to</param>
		/// <param name="dbOperation">The DbOperation</param>
		/// <param name="isReusingCmd">True = the command is being re-used and shouldn't create new parameters</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The SET values added here must follow the marker order of GetUpdateColumnsForGroup
			// for the same group, because the ? markers are filled by position.
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;

			VendorDHO dho = (VendorDHO)baseDHO;
			switch (groupNumber)
			{
				case 0:
					// Fifty parameters in the same order as the fifty group 0 markers in
					// GetUpdateColumnsForGroup, starting with VendorID and ending with
					// LastSavedAt.
					parameter = AddParameter(command, isReusingCmd, ":VendorID", DbType.String, dho.ID);
					parameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
					parameter = AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Description);
					parameter = AddParameter(command, isReusingCmd, ":VendorType", DbType.String, dho.VendorType);
					parameter = AddParameter(command, isReusingCmd, ":Contact", DbType.String, dho.Contact);
					parameter = AddParameter(command, isReusingCmd, ":PhoneNumber", DbType.String, dho.PhoneNumber);
					parameter = AddParameter(command, isReusingCmd, ":FAXNumber", DbType.String, dho.FAXNumber);
					parameter = AddParameter(command, isReusingCmd, ":FederalEIN", DbType.String, dho.FederalEIN);
					parameter = AddParameter(command, isReusingCmd, ":UseStdTerms", DbType.Byte, dho.UseStandardTerms);
					parameter = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.UInt32, (uint)dho.GLAccountNumber);
					parameter = AddParameter(command, isReusingCmd, ":Balance", DbType.Decimal, dho.Balance);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":VendorSince", DbType.Date, dho.VendorSince);
					parameter = AddParameter(command, isReusingCmd, ":Typeof1099", DbType.UInt16, (ushort)dho.Typeof1099);
					parameter = AddParameter(command, isReusingCmd, ":LastInvoiceDate", DbType.Date, dho.LastInvoiceDate);
					parameter = AddParameter(command, isReusingCmd, ":LastInvoiceAmount", DbType.Decimal, dho.LastInvoiceAmount);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":LastPaymentDate", DbType.Date, dho.LastPaymentDate);
					parameter = AddParameter(command, isReusingCmd, ":LastPaymentAmount", DbType.Decimal, dho.LastPaymentAmount);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":DueDays", DbType.UInt16, dho.Terms.DueDays);
					parameter = AddParameter(command, isReusingCmd, ":DiscountDays", DbType.UInt16, dho.Terms.DiscountDays);
					parameter = AddParameter(command, isReusingCmd, ":DiscountPercent", DbType.Decimal, dho.Terms.DiscountPercent);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":CreditLimitNotUsed", DbType.Decimal, dho.Terms.CreditLimit);
					parameter.Precision = 39;
					parameter.Scale = 19;
					parameter = AddParameter(command, isReusingCmd, ":UnusedCharge", DbType.Byte, dho.Terms.ChargeInterest);
					parameter = AddParameter(command, isReusingCmd, ":TermsCOD", DbType.Byte, dho.Terms.IsCOD);
					parameter = AddParameter(command, isReusingCmd, ":TermsPrepay", DbType.Byte, dho.Terms.IsPrepay);
					parameter = AddParameter(command, isReusingCmd, ":TermsDaysIsActual", DbType.Byte, dho.Terms.DayIsActual);
					parameter = AddParameter(command, isReusingCmd, ":TermsDueMonthEnd", DbType.Byte, dho.Terms.IsDueMonthEnd);
					parameter = AddParameter(command, isReusingCmd, ":IsInactive", DbType.Byte, dho.IsInactive);
					// The custom fields sit between IsInactive and PhoneNumber2, both here and in
					// the update column list.
					for (int customFieldNum = 0; customFieldNum <= 4; customFieldNum++)
					{
						parameter = AddParameter(command, isReusingCmd, string.Format(":CustomField{0}", customFieldNum), DbType.String, dho.CustomFields[customFieldNum]);
					}
					parameter = AddParameter(command, isReusingCmd, ":PhoneNumber2", DbType.String, dho.PhoneNumber2);
					parameter = AddParameter(command, isReusingCmd, ":ShipViaCode", DbType.String, dho.ShipVia);
					parameter = AddParameter(command, isReusingCmd, ":OurAccountWithThem", DbType.String, dho.OurAccountWithThem);
					parameter = AddParameter(command, isReusingCmd, ":Email", DbType.String, dho.Email);
					parameter = AddParameter(command, isReusingCmd, ":WebAddress", DbType.String, dho.WebAddress);
					parameter = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)dho.EmpRecordNumber);
					parameter = AddParameter(command, isReusingCmd, ":FlagsFormDelivery", DbType.UInt32, dho.FlagsformDelivery);
					parameter = AddParameter(command, isReusingCmd, ":ReplaceItemIDFormOpt", DbType.UInt32, (uint)dho.ReplaceItemIDFormOpt);
					parameter = AddParameter(command, isReusingCmd, ":Shipments_AddrType", DbType.UInt32, (uint)dho.ShipmentsAddressType);
					parameter = AddParameter(command, isReusingCmd, ":PO_AddrType", DbType.UInt32, (uint)dho.POAddressType);
					parameter = AddParameter(command, isReusingCmd, ":Payments_AddrType", DbType.UInt32, (uint)dho.PaymentsAddressType);
					parameter = AddParameter(command, isReusingCmd, ":UseBillPay", DbType.Byte, dho.UseBillPay);
					parameter = AddParameter(command, isReusingCmd, ":UsePaymentDefaults", DbType.UInt32, dho.UsePaymentDefaults);
					parameter = AddParameter(command, isReusingCmd, ":DefaultPaymentMethod", DbType.UInt32, dho.DefaultPaymentMethod);
					parameter = AddParameter(command, isReusingCmd, ":DefCashAcct_RecNum", DbType.UInt32, (uint)dho.DefaultCashAccount);
					parameter = AddParameter(command, isReusingCmd, ":Notes", DbType.String, dho.Notes);
					// The current revision is sent unchanged, and the SET text writes it back as
					// ?+1, so a row at revision 7 is updated to 8.
					parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
					parameter = AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, dho.LastSavedAt);
					break;

				case 1:
					// Group 1 sends Purchases1 to Purchases42 and then Payments1 to Payments42,
					// matching its update column list. month runs from 1 to 42 for the names, and
					// month - 1 picks the array slot.
					for (int month = 1; month <= 42; month++)
					{
						parameter = AddParameter(command, isReusingCmd, string.Format(":Purchases{0}", month), DbType.Decimal, dho.Purchases[month - 1]);
						parameter.Precision = 39;
						parameter.Scale = 19;
					}
					for (int month = 1; month <= 42; month++)
					{
						parameter = AddParameter(command, isReusingCmd, string.Format(":Payments{0}", month), DbType.Decimal, dho.Payments[month - 1]);
						parameter.Precision = 39;
						parameter.Scale = 19;
					}
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Add parameters for the update command to use on the where clause of update
		/// </summary>
		/// <param name="groupNumber">Group being added</param>
		/// <param name="baseDHO">The DHO with the insert data</param>
		/// <param name="command">The command to add the parameters to</param>
		/// <param name="dbOperation">The DbOperation</param>
		/// <param name="isReusingCmd">True = the command is being re-used and shouldn't create new parameters</param>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO,
			IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter parameter;

			VendorDHO dho = (VendorDHO)baseDHO;

			// GUID identifies the row and the counter checks its version. They are added in the
			// same order as the two markers in GetWhereClause.
			parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);

			// Groups after 0 compare against the revision plus one, because the group 0 update has
			// moved the stored counter to that value. Example: with RevisionNumber 7, group 0
			// matches 7 and writes 8, and group 1 must then match 8. This holds only if group 0 is
			// updated before group 1 in the same save.
			uint revisionNumber = dho.MyRevision.RevisionNumber;
			if (0 < groupNumber)
				revisionNumber += 1;
			parameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
		}

		/// <summary>
		/// Returns the column to be used in an update statement.
		/// </summary>
		/// <param name="groupNumber">The group to return columns for.</param>
		/// <returns>The columns.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// As in SelectFieldsForGroup, base columns come first and a comma joins them to the
			// vendor columns.
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			if (columns != null && columns.Length > 0)
				columns += ", ";

			switch (groupNumber)
			{
				case 0:
					// AddUpdateCommandParametersForDHO fills each ? by position. LastUpdateCounter
					// is set to ?+1, so the database performs the increment from the revision the
					// DHO holds.
					columns += "\"VendorID\" = ?, \"GUID\" = ?, \"Name\" = ?, \"VendorType\" = ?, \"Contact\" = ?, \"PhoneNumber\" = ?, \"FAXNumber\" = ?, " +
						"\"FederalEIN\" = ?, \"UseStdTerms\" = ?, \"GLAcntNumber\" = ?, \"Balance\" = ?, \"VendorSince\" = ?, \"Typeof1099\" = ?, " +
						"\"LastInvoiceDate\" = ?, \"LastInvoiceAmount\" = ?, \"LastPaymentDate\" = ?, \"LastPaymentAmount\" = ?, \"DueDays\" = ?, " +
						"\"DiscountDays\" = ?, \"DiscountPercent\" = ?, \"CreditLimitNotUsed\" = ?, \"UnusedCharge\" = ?, \"TermsCOD\" = ?, " +
						"\"TermsPrepay\" = ?, \"TermsDaysIsActual\" = ?, \"TermsDueMonthEnd\" = ?, \"IsInactive\" = ?, \"CustomField0\" = ?, " +
						"\"CustomField1\" = ?, \"CustomField2\" = ?, \"CustomField3\" = ?, \"CustomField4\" = ?, \"PhoneNumber2\" = ?, \"ShipViaCode\" = ?, " +
						"\"OurAccountWithThem\" = ?, \"Email\" = ?, \"WebAddress\" = ?, \"EmpRecordNumber\" = ?, \"FlagsFormDelivery\" = ?, " +
						"\"ReplaceItemIDFormOpt\" = ?, \"Shipments_AddrType\" = ?, \"PO_AddrType\" = ?, \"Payments_AddrType\" = ?, \"UseBillPay\" = ?, " +
						"\"UsePaymentDefaults\" = ?, \"DefaultPaymentMethod\" = ?, \"DefCashAcct_RecNum\" = ?, \"Notes\" = ?, " +
						"\"LastUpdateCounter\" = ?+1, \"LastSavedAt\" = ?";
					break;

				case 1:
					// Purchases come before Payments here, the reverse of the select list, and the
					// group 1 parameter loops follow this order.
					columns += "\"Purchases1\" = ?, \"Purchases2\" = ?, \"Purchases3\" = ?, \"Purchases4\" = ?, \"Purchases5\" = ?, \"Purchases6\" = ?, " +
						"\"Purchases7\" = ?, \"Purchases8\" = ?, \"Purchases9\" = ?, \"Purchases10\" = ?, \"Purchases11\" = ?, \"Purchases12\" = ?, " +
						"\"Purchases13\" = ?, \"Purchases14\" = ?, \"Purchases15\" = ?, \"Purchases16\" = ?, \"Purchases17\" = ?, \"Purchases18\" = ?, " +
						"\"Purchases19\" = ?, \"Purchases20\" = ?, \"Purchases21\" = ?, \"Purchases22\" = ?, \"Purchases23\" = ?, \"Purchases24\" = ?, " +
						"\"Purchases25\" = ?, \"Purchases26\" = ?, \"Purchases27\" = ?, \"Purchases28\" = ?, \"Purchases29\" = ?, \"Purchases30\" = ?, " +
						"\"Purchases31\" = ?, \"Purchases32\" = ?, \"Purchases33\" = ?, \"Purchases34\" = ?, \"Purchases35\" = ?, \"Purchases36\" = ?, " +
						"\"Purchases37\" = ?, \"Purchases38\" = ?, \"Purchases39\" = ?, \"Purchases40\" = ?, \"Purchases41\" = ?, \"Purchases42\" = ?, " +
						"\"Payments1\" = ?, \"Payments2\" = ?, \"Payments3\" = ?, \"Payments4\" = ?, \"Payments5\" = ?, \"Payments6\" = ?, " +
						"\"Payments7\" = ?, \"Payments8\" = ?, \"Payments9\" = ?, \"Payments10\" = ?, \"Payments11\" = ?, \"Payments12\" = ?, " +
						"\"Payments13\" = ?, \"Payments14\" = ?, \"Payments15\" = ?, \"Payments16\" = ?, \"Payments17\" = ?, \"Payments18\" = ?, " +
						"\"Payments19\" = ?, \"Payments20\" = ?, \"Payments21\" = ?, \"Payments22\" = ?, \"Payments23\" = ?, \"Payments24\" = ?, " +
						"\"Payments25\" = ?, \"Payments26\" = ?, \"Payments27\" = ?, \"Payments28\" = ?, \"Payments29\" = ?, \"Payments30\" = ?, " +
						"\"Payments31\" = ?, \"Payments32\" = ?, \"Payments33\" = ?, \"Payments34\" = ?, \"Payments35\" = ?, \"Payments36\" = ?, " +
						"\"Payments37\" = ?, \"Payments38\" = ?, \"Payments39\" = ?, \"Payments40\" = ?, \"Payments41\" = ?, \"Payments42\" = ?";
					break;

				default:
					throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}

			return columns;
		}

		/// <summary>
		/// Returns the where clause to be used in an update statement.
		/// </summary>
		/// <returns>The where clause.</returns>
		protected override string GetWhereClause()
		{
			// Any condition from the base is kept and ANDed with the vendor's own test, each in
			// parentheses. With nothing from the base, the vendor test stands alone.
			string clause = base.GetWhereClause();

			// An update touches the row only while both GUID and counter still match. After
			// another save has advanced the counter, the same statement matches no row.
			string revisionClause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

			if (clause == null || clause.Length == 0)
			{
				clause = revisionClause;
			}
			else
			{
				clause = string.Format("({0}) AND ({1})", clause, revisionClause);
			}

			return clause;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Delete all entries that reference the specified parent keys. This allows the
		/// instance to delete children when the parent is being deleted.
		/// </summary>
		/// <param name="parentKeys">a list of keys for a parent that may have children</param>
		/// <param name="dbOperation">The database to delete from.</param>
		/// <returns>The number of children deleted</returns>
		public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// Counts only the children that the address and insurance DLOs report as deleted;
			// vendor rows are neither deleted nor counted here.
			int deletedCount = 0;
			
			// An empty key list returns 0 without running any query.
			if ( parentKeys.Count > 0 )
			{
				this.Log.Debug(LogFile.LogCategory.Data, "Deleting children of Vendor parents");

				// Grab the keys for all of the Addresses
				List<KeyInfoBase> keys = new List<KeyInfoBase>();
				// First pass: turns the parent keys, in whatever key form they arrive, into vendor
				// record numbers by selecting VendorRecordNumber for the keyed rows of the Vendors
				// table.
				using ( IDbCommand addressCommand = dbOperation.CreateCommand() )
				{
					StringBuilder selectSQL = new StringBuilder();

					selectSQL.AppendFormat("SELECT \"VendorRecordNumber\" FROM {0}",
						 DbManager.Instance.FormatTableName(this.TableName) );
					addressCommand.CommandType = CommandType.Text;

					KeyInfoBase keyType = null;
					// first is passed by reference, so AppendKeyToWhereClause can change it; the
					// start of the where clause is appended only while it is still true.
					bool first = true;
					foreach ( KeyInfoBase key in parentKeys )
					{
						keyType = key;
						if ( first )
						{
							this.AppendStartOfWhereClause(selectSQL, key);
						}
					
						this.AppendKeyToWhereClause(
							selectSQL, false, key, addressCommand, ref first);
					}
					// keyType holds the last key in the list and is used to close the where
					// clause.
					this.AppendEndOfWhereClause(selectSQL, keyType);

					addressCommand.CommandText = selectSQL.ToString();

					// Tell everyone we are about to execute this command
					this.PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, addressCommand);

					using ( IDataReader reader = addressCommand.ExecuteReader() )
					{
						// Each matched vendor row adds one record number; a parent key that
						// matches no row adds none.
						while ( reader.Read() )
						{
							// Each record number becomes a KeyInfo<int>, the key form the child
							// DLOs receive.
							KeyInfo<int> key = new KeyInfo<int>(EntityDLO.GetInt32(reader, 0));
							keys.Add(key);
						}
					}

					// Tell everyone we have executed this command
					this.PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, addressCommand);
				}
				if ( keys.Count > 0 )
				{
					// Addresses are removed through AddressDLO, which is told that the parents are
					// of this DLO's type; the count it returns is added to the total.
					deletedCount += AddressDLO.Instance.DeleteForParents( this.GetType(), keys, dbOperation );
				}
				
				// Grab the keys for all of the VendorInsurances
				List<KeyInfoBase> vendorInsurKeys = new List<KeyInfoBase>();
				// Second pass: the same record-number query is built and run again, this time for
				// the insurance children.
				using ( IDbCommand vendorInsurCommand = dbOperation.CreateCommand() )
				{
					StringBuilder selectSQL = new StringBuilder();

					selectSQL.AppendFormat("SELECT \"VendorRecordNumber\" FROM {0}",
						 DbManager.Instance.FormatTableName(this.TableName) );
					vendorInsurCommand.CommandType = CommandType.Text;

					KeyInfoBase keyType = null;
					bool first = true;
					foreach ( KeyInfoBase key in parentKeys )
					{
						keyType = key;
						if ( first )
						{
							this.AppendStartOfWhereClause(selectSQL, key);
						}
					
						this.AppendKeyToWhereClause(
							selectSQL, false, key, vendorInsurCommand, ref first);
					}
					this.AppendEndOfWhereClause(selectSQL, keyType);

					vendorInsurCommand.CommandText = selectSQL.ToString();

					// Tell everyone we are about to execute this command
					this.PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, vendorInsurCommand);

					using ( IDataReader reader = vendorInsurCommand.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							KeyInfo<int> key = new KeyInfo<int>(EntityDLO.GetInt32(reader, 0));
							vendorInsurKeys.Add(key);
						}
					}

					// Tell everyone we have executed this command
					this.PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, vendorInsurCommand);
				}
				// If no vendor row matched the parent keys, the child DLO is not called.
				if ( vendorInsurKeys.Count > 0 )
				{
					// Insurance rows are deleted through VendorInsuranceDLO with the same parent
					// type, and its count is added to the total.
					deletedCount += VendorInsuranceDLO.Instance.DeleteForParents( this.GetType(), vendorInsurKeys, dbOperation );
				}
			}
			
			return deletedCount;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets the instance of the VendorDLO that this method is applied on.
		/// </summary>
		/// <returns>The VendorDLO that this method is applied on.</returns>
		public static VendorDLO Instance
		{
			get
			{
				// Double-checked locking: the unlocked test skips the lock once the instance
				// exists. The second test inside the lock stops two threads that both saw null
				// from each creating an instance. s_DLO is volatile, so other threads see the
				// finished object.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							// The constructor is protected, so code outside this class and its
							// subclasses obtains the DLO through this property.
							s_DLO = new VendorDLO();
						}
					}
				}

				return s_DLO;
			}
		}

		/// <summary>
		/// The singleton for this dlo.
		/// </summary>
		private static volatile VendorDLO s_DLO;

		/// <summary>
		/// The lock used when creating the singleton.
		/// </summary>
		private static object s_syncRoot = new object();

		#endregion

		///<summary>
		/// Takes a type and returns the db type for the parameter used in a sql statment.
		/// This method uses a enum value to determin the type it will then return.
		///</summary>
		///<param name="value">An enum value with type Enum.</param>
		///<returns>A DB Type.</returns>
		protected override DbType TypeFromEnum(Enum value)
		{
			// Any property without a case keeps AnsiStringFixedLength; only the sixteen properties
			// listed below get a specific type.
			DbType type = DbType.AnsiStringFixedLength;
			switch ((VendorProperty)value)
			{
				case VendorProperty.Revision:
					type = DbType.UInt32;
					break;
				case VendorProperty.Contact:
					type = DbType.String;
					break;
				case VendorProperty.Email:
					type = DbType.String;
					break;
				case VendorProperty.FAXNumber:
					type = DbType.String;
					break;
				case VendorProperty.Guid:
					type = DbType.Binary;
					break;
				case VendorProperty.PhoneNumber:
					type = DbType.String;
					break;
				case VendorProperty.PhoneNumber2:
					type = DbType.String;
					break;
				case VendorProperty.ID:
					type = DbType.String;
					break;
				case VendorProperty.Description:
					type = DbType.String;
					break;
				case VendorProperty.RecordNumber:
					type = DbType.UInt32;
					break;
				case VendorProperty.VendorType:
					type = DbType.String;
					break;
				case VendorProperty.WebAddress:
					type = DbType.String;
					break;
				case VendorProperty.GLAccountNumber:
					type = DbType.UInt32;
					break;
				case VendorProperty.VendorSince:
					type = DbType.Date;
					break;
				case VendorProperty.UseStandardTerms:
					type = DbType.Byte;
					break;
				case VendorProperty.ShipVia:
					type = DbType.String;
					break;
			}
			return type;
		}
		#region Balance calculation as of a specified date

		/// <summary>
		/// Calculates balance for a Vendor as of a specified date using the JrnlHdr table
		/// </summary>
		/// <param name="vendorID">The ID key for the vendor whose balance is to be calculated.</param>
		/// <param name="date">The transactions on which balance has to be calculated</param>
		/// <param name="dbOperation">The database connection to use. Caller controls opening and closing this connection
		/// Connection is dtype of Pervasive.Data.SqlClient in this case. Nothing outside DLO must know about this detail</param>
		/// <returns>The balance of vendor for the specified date</returns>
		public virtual decimal GetBalanceAsOf(string vendorID, DateTime date, DbOperationContext dbOperation)
		{
			decimal returnValue = 0.0M;

			// The method neither opens nor closes the connection. On a closed context it logs an
			// error and throws InvalidOperationException.
			if (!dbOperation.IsOpen)
			{
				Log.Error(LogFile.LogCategory.Data, "Connection is not open");
				throw new InvalidOperationException("The connection must already be open");
			}

			// The command text is always m_currBalSQLStr; only the two parameter values change
			// between calls.
			IDbCommand command = dbOperation.CreateCommand();
			command.CommandText = m_currBalSQLStr;
			command.CommandType = CommandType.Text;

			// Parameters are added in marker order, date first and VendorID second. The names are
			// formatted through DbManager, but the ? markers in the text are positional, so the
			// order of adding is what counts.
			IDbDataParameter parameterLb = command.CreateParameter();
			parameterLb.DbType = DbType.Date;
			// Only the date part is sent, so a cutoff of 10:30 on some day acts as that whole day
			// when compared as dates. Entries dated that day are not later than the cutoff, so
			// they stay in the balance.
			parameterLb.Value = date.Date;
			parameterLb.ParameterName = DbManager.Instance.FormatParameter("TransactionDate");
			command.Parameters.Add(parameterLb);

			parameterLb = command.CreateParameter();
			parameterLb.DbType = DbType.String;
			parameterLb.Value = vendorID;
			parameterLb.ParameterName = DbManager.Instance.FormatParameter("ID");
			command.Parameters.Add(parameterLb);

			// SingleResult and SingleRow tell the provider that one row is expected.
			CommandBehavior behavior = CommandBehavior.SingleResult;
			behavior |= CommandBehavior.SingleRow;

			using (IDataReader reader = command.ExecuteReader(behavior))
			{
				// If VendorID matches no vendor, the query returns no row and the method returns
				// 0.
				while (reader.Read())
				{
					// IFNULL in the query keeps this value from being NULL for a matched vendor.
					returnValue = reader.GetDecimal(0);
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Calculates the Balancee Forward to add or subtract from current balance for a Vendor as of a specified date
		/// </summary>
		/// <param name="vendorID">The ID key for the vendor whose balance is to be calculated.</param>
		/// <param name="date">The transactions on which balance has to be calculated</param>
		/// <param name="dbOperation">The database connection to use. Caller controls opening and closing this connection
		/// Connection is dtype of Pervasive.Data.SqlClient in this case. Nothing outside DLO must know about this detail</param>
		/// <returns>The balance forward of vendor for the specified date</returns>
		public virtual decimal CalculateForwardBalanceAsOf(string vendorID, DateTime date, DbOperationContext dbOperation)
		{
			decimal returnValue = 0.0M;

			// Same precondition as GetBalanceAsOf: the caller must already have opened the
			// connection.
			if (!dbOperation.IsOpen)
			{
				Log.Error(LogFile.LogCategory.Data, "Connection is not open");
				throw new InvalidOperationException("The connection must already be open");
			}

			IDbCommand command = dbOperation.CreateCommand();
			command.CommandText = m_calcForwardBalSQLStr;
			command.CommandType = CommandType.Text;
		
			// VendorID is added first here because its marker comes first in
			// m_calcForwardBalSQLStr, the reverse of GetBalanceAsOf.
			IDbDataParameter parameterLb = command.CreateParameter();
			parameterLb.DbType = DbType.String;
			parameterLb.Value = vendorID;
			parameterLb.ParameterName = DbManager.Instance.FormatParameter("ID");
			command.Parameters.Add(parameterLb);

			parameterLb = command.CreateParameter();
			parameterLb.DbType = DbType.Date;
			// The DateTime is assigned as given and typed as DbType.Date; the SQL includes entries
			// dated on or before it.
			parameterLb.Value = date;
			parameterLb.ParameterName = DbManager.Instance.FormatParameter("TransactionDate");
			command.Parameters.Add(parameterLb);

			CommandBehavior behavior = CommandBehavior.SingleResult;
			behavior |= CommandBehavior.SingleRow;

			using (IDataReader reader = command.ExecuteReader(behavior))
			{
				// The SUM without GROUP BY returns one row, so the result is 0 for a vendor with
				// no matching entries or for an unknown ID.
				while (reader.Read())
				{
					returnValue = reader.GetDecimal(0);
				}
			}
			return returnValue;
		}

		#endregion
	}
}
